/*
 * Shows a named dialogue one line at a time on a canvas built from Resources, through static entry
 * points backed by the instance stored in dialogueDisplayer. DisplayDialogue fills the queue from
 * Dialogues, freezes player movement and shows the first line. Each later validate press in Update
 * shows the next line; an empty queue ends the dialogue, restores movement and runs the callback.
 * Half-second delays on canChangeDialogue and isDisplaying stop the press that starts or ends a
 * dialogue from also advancing or restarting one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogueDisplayer : MonoBehaviour
{
    private static Sprite MushiTextBox;
    private static Sprite KabutoTextBox;
    private static Sprite NeutralTextBox;
    private static GameObject TextBox;
    private static GameObject Text;
    private static GameObject Face;
    /// <summary>
    /// Coroutines and instance methods are reached through this reference, so one DialogueDisplayer
    /// must be in the scene before any DisplayDialogue call.
    /// </summary>
    private static DialogueDisplayer dialogueDisplayer;
    /// <summary>
    /// Each Awake builds a new canvas and overwrites the static sprites, objects and instance with
    /// its own.
    /// </summary>
    private void Awake()
    {
        isDisplaying = false;
        dialogueDisplayer = this;

        MushiTextBox = Resources.Load<Sprite>("Sprites/Dialogues/MushiTextBox");
        KabutoTextBox = Resources.Load<Sprite>("Sprites/Dialogues/KabutoTextBox");
        NeutralTextBox = Resources.Load<Sprite>("Sprites/Dialogues/NeutralTextBox");
        
        // The prefab must contain children named TextBox, Text and Face, or the Find calls below
        // have nothing to return.
        GameObject dialogueCanvas = Instantiate(Resources.Load<GameObject>("Prefabs/UI/DialogueCanvas"), new Vector3(0, 0, 0), Quaternion.identity);
        TextBox = dialogueCanvas.transform.Find("TextBox").gameObject;
        Text = dialogueCanvas.transform.Find("Text").gameObject;
        Face = dialogueCanvas.transform.Find("Face").gameObject;
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDisplaying)
            return;

        // canChangeDialogue stays false for the first 0.5 s and after the end, so input is ignored
        // then even while isDisplaying is true.
        if (NextDialogueLineShouldBeDisplayed())
            DisplayNextDialogueLine();
    }

    public delegate void CompletedDialogueCallback();
    /// <summary>
    /// Read by DialogueManager before starting a dialogue. It stays true for 0.5 s after a dialogue
    /// closes.
    /// </summary>
    public static bool isDisplaying = false;

    /// <summary>
    /// Replaced wholesale by Dialogues.GetDialogue for each new dialogue.
    /// </summary>
    static Queue<Dialogues.DialogueLine> displayQueue = new Queue<Dialogues.DialogueLine>();
    static bool canChangeDialogue = false;
    static CompletedDialogueCallback completedDialogueCallback = null;
    /// <summary>
    /// Calls made while a dialogue shows, or within 0.5 s of one closing, return without showing
    /// anything, and their callback is dropped.
    /// </summary>
    public static void DisplayDialogue(string dialogueName, CompletedDialogueCallback callBack = null)
    {
        if (isDisplaying)
            return;

        completedDialogueCallback = callBack;
        TextBox.SetActive(true);
        Text.SetActive(true);
        Face.SetActive(true);
        // The queue is filled before isDisplaying is set and the first line is shown, so
        // DisplayNextDialogueLine never sees the previous dialogue's leftovers.
        Dialogues.GetDialogue(dialogueName, ref displayQueue);
        isDisplaying = true;
        Movements.canMove = false;
        // The first line appears at once; the validate press that opened the dialogue cannot skip
        // it, because input is only accepted after the delay below.
        dialogueDisplayer.DisplayNextDialogueLine();
        dialogueDisplayer.StartCoroutine("DelayCanChangeDialogueSet", true);
    }

    IEnumerator DelayCanChangeDialogueSet(bool canChangeDialogueValue)
    {
        yield return new WaitForSeconds(.5f);
        canChangeDialogue = canChangeDialogueValue;
    }

    /// <summary>
    /// The callback runs while isDisplaying is still true, so a DisplayDialogue made directly
    /// inside it is ignored; a follow-up dialogue must wait at least 0.5 s.
    /// </summary>
    void EndOfDialogue()
    {
        canChangeDialogue = false;
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
        Movements.canMove = true;
        dialogueDisplayer.StartCoroutine("DelayIsDisplayingSet", false);
        if (completedDialogueCallback != null)
        {
            completedDialogueCallback();
            // Cleared after use so a later dialogue without a callback cannot rerun it.
            completedDialogueCallback = null;
        }
    }

    IEnumerator DelayIsDisplayingSet(bool isDisplayingValue)
    {
        yield return new WaitForSeconds(.5f);
        isDisplaying = isDisplayingValue;
    }

    void DisplayNextDialogueLine()
    {
        // The end is detected on the press after the last line: that line stays up until validate,
        // then the empty queue closes the dialogue.
        if (displayQueue.Count == 0)
        {
            EndOfDialogue();
            return;
        }

        Dialogues.DialogueLine nextLine = displayQueue.Dequeue();
        // Only "Mushi" and "Kabuto" have their own box; any other speaker, such as "AngryKid",
        // gets the neutral one.
        TextBox.GetComponent<UnityEngine.UI.Image>().sprite = GetTextBoxSprite(nextLine.name);
        Text.GetComponent<UnityEngine.UI.Text>().text = Translate.translate(nextLine.text);
        // Loaded from Resources on every line by speaker name; for example, "AngryKid" loads
        // Sprites/Dialogues/Faces/AngryKid.
        Face.GetComponent<UnityEngine.UI.Image>().sprite = GetFace(nextLine.name);
        setFontStyle(Text.GetComponent<UnityEngine.UI.Text>(), nextLine.isItalic);
    }

    /// <summary>
    /// Italic lines are drawn in dark grey (0.12) and other lines in black; the style is reset on
    /// every line because the Text component is shared.
    /// </summary>
    void setFontStyle(UnityEngine.UI.Text text, bool isItalic)
    {
        if (isItalic)
        {
            text.fontStyle = FontStyle.Italic;
            text.color = new Color(0.12f, 0.12f, 0.12f);
            return;
        }
        text.fontStyle = FontStyle.Normal;
        text.color = new Color(0, 0, 0);
    }

    Sprite GetTextBoxSprite(string name)
    {
        if (name == "Mushi")
            return MushiTextBox;
        if (name == "Kabuto")
            return KabutoTextBox;

        return NeutralTextBox;
    }

    Sprite GetFace(string name)
    {
        return Resources.Load<Sprite>("Sprites/Dialogues/Faces/" + name);
    }

    /// <summary>
    /// Advances only on the frame validate goes down, and only once the 0.5 s opening delay has
    /// passed.
    /// </summary>
    bool NextDialogueLineShouldBeDisplayed()
    {
        if (!canChangeDialogue)
            return false;

        if (Input.GetKeyDown(Controls.validate))
            return true;

        return false;
    }
}
