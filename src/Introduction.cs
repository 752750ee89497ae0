/*
 * Runs the opening storybook: each validate press moves a small state machine from the cover,
 * through page turns, to the back cover and then the cave scene. changeBookState brings the
 * current book sprite forward and shows or hides the text page at pageIndex. A page turn plays an
 * animation and blocks input until its last frame, then calls turnPage itself so the book reopens
 * on the next page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Introduction : MonoBehaviour
{
    public SpriteRenderer[] images;
    public UnityEngine.UI.Text dialogueText;
    /// <summary>
    /// While the book is open, pageIndex is one past the page on display. For example, after the
    /// cover opens, bookPages[0] shows and pageIndex becomes 1.
    /// </summary>
    private int pageIndex = 0;
    /// <summary>
    /// bookPages needs at least this many entries, because pages 0 to nbPages - 1 are shown before
    /// the back cover.
    /// </summary>
    private int nbPages = 5;
    bool canTurnPage = true;

    private enum bookState { COVER, TURNINGPAGE, OPEN, BACKCOVER };
    private bookState currentBookState;

    private enum textType { MUSHI, KABUTO, DESCRIPTION };

    public GameObject bookTurningPage;
    public GameObject bookOpen;
    public GameObject bookBackCover;

    public GameObject[] bookPages;

    void Start()
    {
        foreach (GameObject page in bookPages)
        {
            page.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // canTurnPage is false while the turn animation plays, so presses during it are dropped.
        if (canTurnPage && Input.GetKeyDown(Controls.validate))
            turnPage();
    }

    void turnPage()
    {
        if (currentBookState == bookState.COVER)
        {
            // The cover is the object this script sits on; opening it shows page pageIndex before
            // the increment.
            changeBookState(this.gameObject, bookOpen, bookState.OPEN);
            pageIndex++;

        }
        else if (currentBookState == bookState.TURNINGPAGE)
        {
            // Reached only from the coroutine once the animation ends, not from a key press.
            changeBookState(bookTurningPage, bookOpen, bookState.OPEN);
            pageIndex++;
        }
        else if (currentBookState == bookState.OPEN && pageIndex < nbPages)
        {
            // Entering TURNINGPAGE hides the page just read; the coroutine later finishes the
            // turn.
            changeBookState(bookOpen, bookTurningPage, bookState.TURNINGPAGE);
            StartCoroutine("deactivateCanTurnPageDuringAnimation");
        }
        else if (currentBookState == bookState.OPEN && pageIndex >= nbPages)
        {
            // After the fifth page the next press shows the back cover instead of turning, and the
            // press after that loads the cave.
            changeBookState(bookOpen, bookBackCover, bookState.BACKCOVER);
        }
        else if (currentBookState == bookState.BACKCOVER)
        {
            SceneChanger.Cave();
        }
    }

    void changeBookState(GameObject oldObj, GameObject newObj, bookState newState)
    {
        // Rather than being enabled or disabled, the book objects swap depth: the new one moves to
        // z -1 and the old one back to z 0.
        oldObj.transform.position = new Vector3(0, 0, 0);
        newObj.transform.position = new Vector3(0, 0, -1);
        currentBookState = newState;
        // Every state except OPEN hides the previous page, so no text shows on the cover, the
        // turning animation or the back cover.
        if (newState == bookState.OPEN)
        {
            displayPage();
        }
        else removePage();
    }

    IEnumerator deactivateCanTurnPageDuringAnimation()
    {
        canTurnPage = false;
        // Passing normalized time 0 restarts the clip from its first frame even if it played
        // before.
        bookTurningPage.GetComponent<Animator>().Play("book turn page", -1, 0.0f);
        // The short first wait lets the animator leave pageTurn_5, which is still shown from the
        // previous turn and would otherwise end the loop at once.
        yield return new WaitForSeconds(0.1f);
        // Polls the rendered sprite every 0.01 s to detect the animation's final frame.
        while (bookTurningPage.GetComponent<SpriteRenderer>().sprite.name != "pageTurn_5")
        {
            yield return new WaitForSeconds(0.01f);
        }
        canTurnPage = true;
        // Re-enables input, then calls turnPage from TURNINGPAGE to open the book on the next
        // page.
        turnPage();
    }

    void displayPage()
    {
        GameObject page = bookPages[pageIndex];
        page.SetActive(true);
        // Dialogues numbers pages from 1, so bookPages[0] gets the text for page 1.
        page.transform.GetComponentInChildren<Text>().text = Dialogues.getIntroPageText(pageIndex + 1);
    }

    /// <summary>
    /// Hides the page shown before pageIndex was incremented, i.e. bookPages[pageIndex - 1].
    /// </summary>
    void removePage()
    {
        if (bookPages.Length > pageIndex - 1)
            bookPages[pageIndex - 1].SetActive(false);
    }
}
