/*
 * Moves the player between scenes through trigger doors and records where a fight started so the
 * player can return there. Each door passes its spawn name, facing and climb flag to Movements
 * statics, which the next scene's Movements.Start reads. A door opens on contact, waits for the
 * validate key, or waits for an item dialogue, and a static list keeps some doors locked until
 * another door's ChangeScene removes them.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

public class SceneChanger : MonoBehaviour
{
    public string sceneToGoTo;
    public int spawn;
    public Movements.Direction startingDirection;

    public bool canClimb;

    private bool canChangeSceneOnValidate;
    public bool changeSceneOnValidate;

    public string openIfItem;

    public string unlockDoor = "";
    private static List<string> lockedDoors = new List<string>() {
        "RichNeighbourhood - Out EnragedKidHouse"
    };

    private static string fightPreviousScene;
    private static Vector3 fightPreviousPos;
    private static Movements.Direction fightPreviousDirection;

    // Start is called before the first frame update
    void Start()
    {
        if (openIfItem != "")
        {
            if (!ItemsManager.HasItem(openIfItem))
            {
                return;
            }
            // Only when the player holds the item is the dialogue switched to the item name plus
            // "Open" with ChangeScene as its completion callback; without the item the door keeps
            // its existing dialogue.
            this.GetComponent<DialogueManager>().dialogueName = openIfItem + "Open";
            this.GetComponent<DialogueManager>().completedDialogueCallback = ChangeScene;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canChangeSceneOnValidate && Input.GetKeyDown(Controls.validate))
        {
            if (isLocked())
            {
                DialogueDisplayer.DisplayDialogue("Locked", null);
                return;
            }

            ChangeScene();
        }
    }

    bool isLocked()
    {
        // The key is the scene name, " - ", then the object name, the same form as the entries in
        // lockedDoors.
        return lockedDoors.Contains(SceneManager.GetActiveScene().name + " - " + gameObject.name);
    }

    public static void Market()
    {
        SceneManager.LoadScene("Market");
    }

    private static GameObject findPlayer()
    {
        Movements player =  UnityEngine.Object.FindObjectOfType<Movements>();
        if (player != null)
        {
            return player.gameObject;
        }
        return null;
    }

    public static void Fight()
    {
        fightPreviousScene = SceneManager.GetActiveScene().name;
        fightPreviousPos = findPlayer().transform.position;
        fightPreviousDirection = Movements.GetCurrentDirection();
        SceneManager.LoadScene("Fight");
    }

    public static void GetBackFromFight()
    {
        // LoadScene takes effect on a later frame, so the statics set after it are in place before
        // the new scene's Movements.Start runs.
        SceneManager.LoadScene(fightPreviousScene);
        Movements.startingPos = fightPreviousPos;
        Movements.startingDirection = fightPreviousDirection;
    }

    public static void Cave()
    {
        SceneManager.LoadScene("Cave");
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(sceneToGoTo);

        // For example, spawn 2 gives "Spawn 2", the object name that Movements.Start looks up.
        Movements.startingSpawn = "Spawn " + spawn;

        Movements.startingDirection = startingDirection;
        Movements.setCanClimb(canClimb);

        // Removing an empty or absent name changes nothing.
        lockedDoors.Remove(unlockDoor);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!Utils.IsPlayer(collision))
        {
            return;
        }

        if (changeSceneOnValidate)
        {
            canChangeSceneOnValidate = true;
            return;
        }
        
        if (openIfItem != "")
        {
            return;
        }

        ChangeScene();
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (Utils.IsPlayer(collision))
        {
            canChangeSceneOnValidate = false;
        }
    }
}
