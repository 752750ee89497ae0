/*
 * Lets the player pick up this object with the validate key while inside its trigger, which hides
 * the object and adds an Item of the same name to ItemsManager.items.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collectable : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads; Start hides any object whose name is listed, and objects
    /// that share a name share this state.
    /// </summary>
    private static List<string> collectedNames = new List<string>();

    private bool canCollect;

    // Start is called before the first frame update
    void Start()
    {
        if (collectedNames.Contains(gameObject.name))
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canCollect && Input.GetKeyDown(Controls.validate))
        {
            Loot();
        }
    }

    private void Loot()
    {
        gameObject.SetActive(false);
        collectedNames.Add(gameObject.name);
        ItemsManager.items.Add(new Item(gameObject.name));
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (Utils.IsPlayer(collision))
        {
            canCollect = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (Utils.IsPlayer(collision))
        {
            canCollect = false;
        }
    }
}
