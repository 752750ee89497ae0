/*
 * Reports whether a Platform-layer trigger touched this object since the previous physics step;
 * the trigger callbacks raise stayed, and the next FixedUpdate turns it into isGrounded and clears
 * it.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool isGrounded;
    private bool exited;
    private bool stayed;

    private void FixedUpdate()
    {

        // Reset every step, so isGrounded is true only when a stay was recorded since the last
        // step.
        isGrounded = false;
        if(exited) 
        {
            if (!stayed)
            {
                isGrounded = false;
            }
            exited = false;
        }
        if (stayed)
        {
            isGrounded = true;
            stayed = false;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // If it detects a platform touching the player's bottom hitbox (small rectangle)
        stayed |= collision != null && collision.gameObject.layer == LayerMask.NameToLayer("Platform");
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        exited = true;
    }
}
