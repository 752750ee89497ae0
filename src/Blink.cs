/*
 * Gives a sprite a pulsing white overlay: an instance without the GUI/Text Shader clones itself
 * once, gives the clone that shader and a transparent white color, and the clone then fades its
 * alpha up and down every physics step.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    private bool isWhiteVersion;
    private int alphaDirection = 1;
    private float maxAlphaValue = 0.33f;
    // Start is called before the first frame update
    void Start()
    {
        isWhiteVersion = this.GetComponent<SpriteRenderer>().material.shader == Shader.Find("GUI/Text Shader");

        if (!isWhiteVersion)
        {
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
            GameObject white = Instantiate(gameObject, newPosition, transform.rotation);
            white.GetComponent<SpriteRenderer>().material.shader = Shader.Find("GUI/Text Shader");
            white.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        }
    }

    void FixedUpdate()
    {
        if (isWhiteVersion)
        {
            UpdateAlpha();
        }
    }

    private void UpdateAlpha()
    {
        float alpha = GetComponent<SpriteRenderer>().color.a;

        // Example: alpha climbs by 0.01 per step from 0 until it passes 0.33, then falls until it
        // is below 0, so it stays roughly between -0.01 and 0.34.
        if (alpha > maxAlphaValue || alpha < 0)
        {
            alphaDirection *= -1;
        } 

        this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha + 0.01f * alphaDirection);
    }
}
