/*
 * Flashes the lightning object at fixed points in the "Simple Heights" track. Each frame it
 * compares the audio manager's timer for that track with the next entry of lightningTimers. When
 * the timer passes that entry, it starts a double flash and moves to the following entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleHeights : MonoBehaviour
{
    /// <summary>
    /// Seconds into the track, checked strictly in array order. An entry lower than the one before
    /// fires on the frame after it; for example, 9 fires right after 85.
    /// </summary>
    private float[] lightningTimers = { 12.7f, 14.1f, 85f, 9f, 87.3f, 161f, 7f, 163.1f};

    public GameObject lightning;
    public AudioManager audioManager;

    int lightningIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        audioManager.Play("Simple Heights");
    }

    // Update is called once per frame
    void Update()
    {
        // Once every entry has fired, no more lightning occurs.
        if (lightningIndex < lightningTimers.Length)
        {
            if (audioManager.GetTimer("Simple Heights") > lightningTimers[lightningIndex])
            {
                StartCoroutine(Lightning());
                lightningIndex++;
            }
        }
    }

    /// <summary>
    /// Two 0.1 s flashes with a 0.1 s gap, about 0.3 s in all.
    /// </summary>
    IEnumerator Lightning()
    {
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
    }
}
