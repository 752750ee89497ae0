/*
 * Stands in for the engine's scene files, which are not written: each scene is built in code with
 * the objects, components and inspector values that its scripts look up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    public static SpriteRenderer Draw(GameObject gameObject, string spriteName)
    {
        SpriteRenderer renderer = gameObject.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(spriteName);
        return renderer;
    }

    public static void Introduction()
    {
        GameObject bookOpen = Make("BookOpen", 0, 0);
        Draw(bookOpen, "bookOpen");
        GameObject bookTurningPage = Make("BookTurningPage", 0, 0);
        Draw(bookTurningPage, "pageTurn_5");
        Sprite[] frames = Enumerable.Range(0, 6).Select(i => new Sprite("pageTurn_" + i)).ToArray();
        bookTurningPage.AddComponent<Animator>().AddState("book turn page", 0.5f, frames);
        GameObject bookBackCover = Make("BookBackCover", 0, 0);
        Draw(bookBackCover, "bookBackCover");
        GameObject[] pages = Enumerable.Range(1, 5).Select(i => Make("Page" + i, 0, 0)).ToArray();
        foreach (GameObject page in pages)
            Make("Text", 0, 0, page).AddComponent<Text>();

        GameObject cover = Make("Cover", 0, 0);
        cover.transform.position = new Vector3(0, 0, -1);
        Draw(cover, "bookCover");
        Introduction introduction = cover.AddComponent<Introduction>();
        introduction.bookOpen = bookOpen;
        introduction.bookTurningPage = bookTurningPage;
        introduction.bookBackCover = bookBackCover;
        introduction.bookPages = pages;
    }
}
