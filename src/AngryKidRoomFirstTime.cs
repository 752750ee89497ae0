/*
 * Plays the first visit to the kid's room once per run. Start shows Kabuto and runs the first
 * dialogue, whose callback activates the kid, waits a second and runs the second dialogue. That
 * dialogue's callback then loads the fight through the kid's StartFight component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AngryKidRoomFirstTime : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene reloads: every later entry to the room skips the whole
    /// sequence.
    /// </summary>
    private static bool scriptExecuted;

    public GameObject kabuto;
    public GameObject angryKid;

    void Start()
    {
        if(scriptExecuted)
            return;

        scriptExecuted = true;
        kabuto.SetActive(true);
        DialogueDisplayer.DisplayDialogue("AngryKidRoomFirstTimePart1", KidEntry);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void KidEntry()
    {
        // The string must match the coroutine's method name exactly.
        StartCoroutine("KidEntryCoroutine");
    }

    IEnumerator KidEntryCoroutine()
    {
        angryKid.SetActive(true);
        // Waiting a full second also clears the 0.5 s after a dialogue ends during which
        // DisplayDialogue ignores new requests.
        yield return new WaitForSeconds(1.0f);
        DialogueDisplayer.DisplayDialogue("AngryKidRoomFirstTimePart2", StartFight);
    }

    void StartFight()
    {
        angryKid.GetComponent<StartFight>().LoadFightScene();
    }
}
