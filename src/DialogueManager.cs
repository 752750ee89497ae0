/*
 * Starts a named dialogue from a scene object, whether the object spawns, the player collides with
 * it, or the player presses validate while standing in its trigger. The player is anything
 * carrying a Movements component. Names in the static deactivatedDialogues list are skipped, so a
 * displayOnce dialogue plays once per run across every object that uses that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public string dialogueName;
    public bool displayOnce;
    public bool displayOnSpawn;
    public bool displayOnCollision;
    public bool displayOnValidate;
    /// <summary>
    /// Set and cleared by the trigger callbacks below; only used for displayOnValidate.
    /// </summary>
    bool isTriggeredByPlayer;

    /// <summary>
    /// Static and shared by all instances, so it lasts across scene loads for the whole run.
    /// </summary>
    public static List<string> deactivatedDialogues = new List<string>();

    /// <summary>
    /// Handed to DisplayDialogue unchanged and run when that dialogue closes.
    /// </summary>
    public DialogueDisplayer.CompletedDialogueCallback completedDialogueCallback;

    private void Start()
    {
        if (displayOnSpawn)
        {
            StartDialogue();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (displayOnValidate)
        {
            DisplayOnValidate();
        }
    }

    void DisplayOnValidate()
    {
        if (!isTriggeredByPlayer)
            return;

        if (!Input.GetKeyDown(Controls.validate))
            return;

        // Stops the validate press that closes a dialogue from immediately reopening it while
        // isDisplaying is still true.
        if (DialogueDisplayer.isDisplaying)
            return;

        StartDialogue();
    }

    public void StartDialogue()
    {
        if (deactivatedDialogues.Contains(dialogueName) || DialogueDisplayer.isDisplaying)
            return;

        DialogueDisplayer.DisplayDialogue(dialogueName, completedDialogueCallback);
        if (displayOnce)
            deactivatedDialogues.Add(dialogueName);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!displayOnCollision)
            return;

        if (collision.gameObject.GetComponent<Movements>() == null)
            return;

        StartDialogue();
    }

    /// <summary>
    /// Stay rather than Enter sets the flag on every step of overlap, so it is true for as long as
    /// the player remains inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Movements>() == null)
            return;

        isTriggeredByPlayer = true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Movements>() == null)
            return;

        isTriggeredByPlayer = false;
    }

}
