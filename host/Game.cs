/*
 * Stands in for the engine's player and its project settings: the layer names, the placeholder
 * assets, the scenes built in code, and frames run on held keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Must run before Start, since the scene builders and scripts look up the layer names, assets
    /// and builders registered here.
    /// </summary>
    public static void Setup(string language)
    {
        Settings.language = language;
        // An entry's index is its layer number, so Player becomes layer 6 and Platform layer 7,
        // which Scenes gets back through NameToLayer; the null entry leaves layer 3 without a
        // name.
        string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Player", "Platform" };
        for (int layer = 0; layer < layers.Length; layer++)
            LayerMask.SetName(layer, layers[layer]);
        foreach (string path in new[] { "MushiTextBox", "KabutoTextBox", "NeutralTextBox", "Faces/Mushi", "Faces/Kabuto", "Faces/AngryKid" })
            Placeholder("Sprites/Dialogues/" + path);

        // The canvas and its TextBox, Text and Face children become a prefab: registering it takes
        // them all out of the scene's object list, so the screen never prints them.
        GameObject canvas = new GameObject("DialogueCanvas");
        Scenes.Make("TextBox", 0, -1.2f, canvas).AddComponent<Image>();
        Scenes.Make("Text", 0, -1.2f, canvas).AddComponent<Text>();
        Scenes.Make("Face", -1.5f, -1.2f, canvas).AddComponent<Image>();
        Resources.Register("Prefabs/UI/DialogueCanvas", canvas);

        Placeholder("Sprites/FightInterface/Foes/Angry kid");
        foreach (string stat in new[] { "ATTACK", "DEFENSE" })
        {
            // Stage 0 has no icon; the paths run from StatusIcons/ATTACK/-2 to
            // StatusIcons/DEFENSE/2, eight in all.
            foreach (int stage in new[] { -2, -1, 1, 2 })
                Placeholder("Sprites/FightInterface/StatusIcons/" + stat + "/" + stage);
        }
        foreach (string skill in new[] { "Mushi/Seduction", "Mushi/Bondage", "Kabuto/Knife throw", "Angry kid/Mercy", "Angry kid/Rage", "Angry kid/FpsShoots" })
        {
            // Keeps what follows the first slash, so Angry kid/Mercy gives Mercy and the prefab is
            // registered as Sprites/Animations/Skills/Angry kid/Mercy/Mercy_0.
            string name = skill.Substring(skill.IndexOf('/') + 1);
            GameObject animation = new GameObject(name + "_0");
            animation.AddComponent<SpriteRenderer>();
            animation.AddComponent<Animator>().AddState(name, 1f, new Sprite(name + "_0"), new Sprite(name + "_1"), new Sprite(name + "_2"));
            Resources.Register("Sprites/Animations/Skills/" + skill + "/" + name + "_0", animation);
        }

        SceneManager.Register("Introduction", Scenes.Introduction);
        SceneManager.Register("Cave", Scenes.Cave);
        SceneManager.Register("RichNeighbourhood", Scenes.RichNeighbourhood);
        SceneManager.Register("WindowBreak", Scenes.WindowBreak);
        SceneManager.Register("EnragedKidHouse", Scenes.EnragedKidHouse);
        SceneManager.Register("Fight", Scenes.Fight);
    }

    /// <summary>A blank sprite named like the asset it stands for.</summary>
    public static Sprite Placeholder(string path)
    {
        // The sprite takes the last path segment as its name, so Sprites/Dialogues/Faces/Mushi
        // gives a sprite named Mushi.
        Sprite sprite = new Sprite(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, sprite);
        return sprite;
    }

    public static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only queues the scene; loading it here builds it before the first frame
        // instead of at the end of that frame.
        SceneManager.LoadPending();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>Holds a key down for that many frames, then releases it.</summary>
    public static void Hold(KeyCode key, int frames)
    {
        // A key that was up counts as newly pressed in the first frame only, because the end of
        // each frame clears that set; it stays held until released after the last frame.
        Input.SetKey(key, true);
        Frames(frames);
        Input.SetKey(key, false);
    }
}
