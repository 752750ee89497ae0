/*
 * Plays the window-smashing cutscene: three arm swings, each revealing the next crack stage with a
 * white flash, then a dialogue whose end fades to black and changes scene. Start hides every arm
 * and crack sprite before BreakWindowAnimation sequences the steps. The single flash RawImage is
 * reused for the white flashes and the black fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WindowBreak : MonoBehaviour
{   
    public GameObject arm1, arm2, arm3;
    public GameObject windowBreak1, windowBreak2, windowBreak3;
    public RawImage flash;

    // Start is called before the first frame update
    void Start()
    {
        arm1.SetActive(false);
        arm2.SetActive(false);
        arm3.SetActive(false);
        windowBreak1.SetActive(false);
        windowBreak2.SetActive(false);
        windowBreak3.SetActive(false);
        StartCoroutine("BreakWindowAnimation");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// One swing: wind-up pose for 1 s, mid pose for 0.2 s, then the impact pose for 0.05 s; arm3
    /// stays visible afterwards.
    /// </summary>
    IEnumerator HitWindow()
    {
        // Clears the impact pose left over from the previous swing.
        arm3.SetActive(false);
        arm1.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        arm1.SetActive(false);
        arm2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        arm2.SetActive(false);
        arm3.SetActive(true);
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// Alpha drops by flashingSpeed / 100 each frame. At 5 the flash lasts 20 frames; at 0.5 it
    /// lasts 200.
    /// </summary>
    IEnumerator WhiteFlash(float flashingSpeed)
    {
        flash.color = new Color(1, 1, 1, 1);
        float alphaValue = 1;
        while (alphaValue > 0)
        {
            flash.color = new Color(1, 1, 1, alphaValue);
            yield return new WaitForEndOfFrame();
            alphaValue -= flashingSpeed / 100f;
        }
    }

    IEnumerator FadeOut()
    {
        flash.color = new Color(0, 0, 0, 0);
        // Raising alpha by 0.004 per frame makes the fade to black about 250 frames long.
        for (float alphaValue = 0; alphaValue < 1; alphaValue += 0.004f)
        {
            flash.color = new Color(0, 0, 0, alphaValue);
            yield return new WaitForEndOfFrame();
        }
        // The scene changes only after the fade completes; this needs a SceneChanger on the same
        // object.
        GetComponent<SceneChanger>().ChangeScene();
    }

    /// <summary>
    /// Passed as the dialogue callback, so the fade starts only after the player dismisses the last
    /// line.
    /// </summary>
    void ChangeScene()
    {
        StartCoroutine("FadeOut");
    }

    IEnumerator BreakWindowAnimation()
    {
        // Yielding the nested enumerator waits for the whole swing before the crack appears.
        yield return HitWindow();
        windowBreak1.SetActive(true);
        // Started as its own coroutine so the sequence goes on while the flash fades; the string
        // form passes the speed as its single argument.
        StartCoroutine("WhiteFlash", 5f);
        yield return new WaitForSeconds(0.25f);

        yield return HitWindow();
        windowBreak2.SetActive(true);
        StartCoroutine("WhiteFlash", 5f);
        yield return new WaitForSeconds(0.25f);

        yield return HitWindow();
        windowBreak3.SetActive(true);
        // The last flash is ten times slower than the first two.
        StartCoroutine("WhiteFlash", 0.5f);
        // Returns the arm to its wind-up pose after the final hit.
        arm3.SetActive(false);
        arm1.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        DialogueDisplayer.DisplayDialogue("BreakWindow", ChangeScene);
    }
}
