/*
 * Stands in for the engine's scene files, which are not written: each scene is built in code with
 * the objects, components and inspector values that its scripts look up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each public method is a scene builder that Game.Setup registers; SceneManager calls it after
/// clearing the previous scene, and Screen prints the objects in the order they are made here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// With a parent, the object prints under a path such as Page1/Text or Player/GroundCheck.
    /// </summary>
    public static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// Only a sprite name is set and no asset is loaded; the name is what Screen prints.
    /// </summary>
    private static void Draw(GameObject gameObject, string spriteName)
    {
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(spriteName);
    }

    /// <summary>An object showing a placeholder sprite named like it.</summary>
    private static GameObject Shown(string name, float x, float y)
    {
        GameObject gameObject = Make(name, x, y);
        Draw(gameObject, name);
        return gameObject;
    }

    public static void Introduction()
    {
        GameObject bookOpen = Make("BookOpen", 0, 0);
        Draw(bookOpen, "bookOpen");
        // BookTurningPage first shows pageTurn_5, the last of the six frames pageTurn_0 to
        // pageTurn_5 used by its book turn page state.
        GameObject bookTurningPage = Make("BookTurningPage", 0, 0);
        Draw(bookTurningPage, "pageTurn_5");
        Sprite[] frames = Enumerable.Range(0, 6).Select(i => new Sprite("pageTurn_" + i)).ToArray();
        bookTurningPage.AddComponent<Animator>().AddState("book turn page", 0.5f, frames);
        GameObject bookBackCover = Make("BookBackCover", 0, 0);
        Draw(bookBackCover, "bookBackCover");
        // Makes Page1 to Page5, and each gets a child named Text that holds a Text component.
        GameObject[] pages = Enumerable.Range(1, 5).Select(i => Make("Page" + i, 0, 0)).ToArray();
        foreach (GameObject page in pages)
            Make("Text", 0, 0, page).AddComponent<Text>();

        GameObject cover = Make("Cover", 0, 0);
        // The cover is at z -1, while every other object of this scene is at z 0.
        cover.transform.position = new Vector3(0, 0, -1);
        Draw(cover, "bookCover");
        Introduction introduction = cover.AddComponent<Introduction>();
        // These fields are set inside the builder, and the builder runs within LoadPending, so the
        // script's Start, which runs in the next frame, already sees them.
        introduction.bookOpen = bookOpen;
        introduction.bookTurningPage = bookTurningPage;
        introduction.bookBackCover = bookBackCover;
        introduction.bookPages = pages;
    }

    private static T Add<T>(string name, float x, float y) where T : Component
    {
        return Make(name, x, y).AddComponent<T>();
    }

    private static BoxCollider2D Box(GameObject gameObject, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Platforms are solid rather than triggers and sit on the Platform layer.
    /// </summary>
    private static GameObject Platform(string name, float x, float y, float width, float height)
    {
        GameObject platform = Shown(name, x, y);
        platform.layer = LayerMask.NameToLayer("Platform");
        Box(platform, width, height, false);
        return platform;
    }

    /// <summary>
    /// A trigger square of 0.6 whose SceneChanger names the target scene, the spawn number there
    /// and the direction the player faces.
    /// </summary>
    private static SceneChanger Door(string name, float x, float y, string scene, int spawn, Movements.Direction direction)
    {
        GameObject door = Make(name, x, y);
        Box(door, 0.6f, 0.6f, true);
        SceneChanger changer = door.AddComponent<SceneChanger>();
        changer.sceneToGoTo = scene;
        changer.spawn = spawn;
        changer.startingDirection = direction;
        return changer;
    }

    private static DialogueManager Dialogue(GameObject gameObject, string dialogueName)
    {
        DialogueManager manager = gameObject.AddComponent<DialogueManager>();
        manager.dialogueName = dialogueName;
        return manager;
    }

    /// <summary>
    /// A standalone object such as IntroductionDialogue, whose manager shows the dialogue on spawn
    /// and only once.
    /// </summary>
    private static void OnceOnSpawn(string dialogueName)
    {
        DialogueManager manager = Dialogue(Make(dialogueName + "Dialogue", 0, 0), dialogueName);
        manager.displayOnSpawn = true;
        manager.displayOnce = true;
    }

    /// <summary>The player, its camera and the dialogue displayer that every exploration scene has.</summary>
    private static GameObject Player(float x, float y, bool isTopDownView)
    {
        // Every exploration scene calls this once, so each has one Player, one Main Camera placed
        // at the player's start and one DialogueDisplayer.
        GameObject player = Make("Player", x, y);
        player.layer = LayerMask.NameToLayer("Player");
        Draw(player, "Mushi");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.3f, 0.64f, false);
        player.AddComponent<Movements>().isTopDownView = isTopDownView;
        Add<Camera>("Main Camera", x, y).gameObject.AddComponent<FollowPlayer>().player = player;
        Add<DialogueDisplayer>("DialogueDisplayer", 0, 0);
        return player;
    }

    public static void Cave()
    {
        // The cave is a side view, unlike the top-down neighbourhood and house.
        GameObject player = Player(-4, 0.32f, false);
        // A thin trigger under the player's feet, made a child so that it prints as
        // Player/GroundCheck.
        GameObject groundCheck = Make("GroundCheck", -4, 0, player);
        Box(groundCheck, 0.2f, 0.04f, true);
        groundCheck.AddComponent<GroundCheck>();
        // The ground's top is at y 0; the ledge spans x 2 to 5 and y 1.0 to 1.5.
        Platform("Ground", 0, -0.5f, 12, 1);
        Platform("Ledge", 3.5f, 1.25f, 3, 0.5f);
        // The ladder's trigger spans y 0.05 to 1.7 (0.875 plus or minus 0.825), just left of the
        // ledge at x 1.7.
        GameObject ladder = Shown("Ladder", 1.7f, 0.875f);
        Box(ladder, 0.2f, 1.65f, true);
        ladder.AddComponent<Ladder>();
        // The rung lies on the ledge; its object name, LadderRung, is the item the neighbourhood
        // window asks for.
        GameObject rung = Shown("LadderRung", 4.5f, 1.7f);
        Box(rung, 0.3f, 0.3f, true);
        rung.AddComponent<Collectable>();
        rung.AddComponent<Blink>();
        ForegroundManager foreground = Shown("Foreground", 0, 0).AddComponent<ForegroundManager>();
        // The bound of 1 equals the y of the ledge's underside (1.25 minus 0.25).
        foreground.yForeGroundLowerBound = 1f;
        foreground.playerTransform = player.transform;
        OnceOnSpawn("Introduction");
        // Door Cave in RichNeighbourhood asks for spawn 1, and this marker is named Spawn 1.
        Make("Spawn 1", 4.8f, 0.32f);
        Door("Door RichNeighbourhood", 5.8f, 0.3f, "RichNeighbourhood", 1, Movements.Direction.UP);
    }

    public static void RichNeighbourhood()
    {
        Player(-4, 0, true);
        Make("Spawn 1", -4, 0);
        Make("Spawn 2", 3, 1.5f);
        OnceOnSpawn("GoToRichDistrict");
        GameObject kabuto = Shown("Kabuto", -4, 2);
        Box(kabuto, 0.4f, 0.6f, false);
        // Kabuto has a solid box and shows BlockMarket on collision.
        Dialogue(kabuto, "BlockMarket").displayOnCollision = true;
        GameObject window = Door("Window", 0, 2, "WindowBreak", 1, Movements.Direction.UP).gameObject;
        // The window opens only with the item named LadderRung, and the same object also shows
        // AngryKidWindow on validate.
        window.GetComponent<SceneChanger>().openIfItem = "LadderRung";
        Dialogue(window, "AngryKidWindow").displayOnValidate = true;
        Door("Out EnragedKidHouse", 3, 2.5f, "EnragedKidHouse", 1, Movements.Direction.UP).changeSceneOnValidate = true;
        Door("Door Cave", -5.5f, 0, "Cave", 1, Movements.Direction.LEFT);

        GameObject lightning = Shown("Lightning", 0, 0);
        lightning.SetActive(false);
        // AudioManager.Awake reads sounds, so the music object is activated only after sounds and
        // SimpleHeights' fields are filled in.
        GameObject music = Make("SimpleHeights", 0, 0);
        music.SetActive(false);
        AudioClip clip = new AudioClip("Simple Heights", 180);
        // The Sound's name must match the names passed to AudioManager.Play and GetTimer, which
        // look sounds up by name.
        music.AddComponent<AudioManager>().sounds = new[] { new Sound { name = "Simple Heights", clip = clip, volume = 1, pitch = 1, loop = true } };
        SimpleHeights heights = music.AddComponent<SimpleHeights>();
        heights.audioManager = music.GetComponent<AudioManager>();
        heights.lightning = lightning;
        music.SetActive(true);
    }

    public static void WindowBreak()
    {
        // The cutscene scene has no player or camera.
        Shown("Window", 0, 0);
        // The order of the names fixes the fields below: parts 0 to 2 are the arms and 3 to 5 the
        // window breaks.
        GameObject[] parts = new[] { "Arm1", "Arm2", "Arm3", "WindowBreak1", "WindowBreak2", "WindowBreak3" }.Select(name => Shown(name, 0, 0)).ToArray();
        RawImage flash = Add<RawImage>("Flash", 0, 0);
        // The flash starts white and fully transparent.
        flash.color = new Color(1, 1, 1, 0);
        WindowBreak cutscene = Add<WindowBreak>("WindowBreak", 0, 0);
        (cutscene.arm1, cutscene.arm2, cutscene.arm3) = (parts[0], parts[1], parts[2]);
        (cutscene.windowBreak1, cutscene.windowBreak2, cutscene.windowBreak3) = (parts[3], parts[4], parts[5]);
        cutscene.flash = flash;
        // This SceneChanger has no collider and leads to spawn 1 of EnragedKidHouse.
        SceneChanger changer = cutscene.gameObject.AddComponent<SceneChanger>();
        changer.sceneToGoTo = "EnragedKidHouse";
        changer.spawn = 1;
        changer.startingDirection = Movements.Direction.UP;
        Add<DialogueDisplayer>("DialogueDisplayer", 0, 0);
    }

    public static void EnragedKidHouse()
    {
        Player(0, -1.5f, true);
        Make("Spawn 1", 0, -1.5f);
        GameObject kabuto = Shown("Kabuto", -0.6f, -1.5f);
        // Kabuto and the kid start inactive, so Screen skips them; AngryKidRoomFirstTime keeps
        // references to both.
        kabuto.SetActive(false);
        GameObject angryKid = Shown("AngryKid", 0, 1.5f);
        // The foe name Angry kid matches the foe sprite and skill folders that Game.Setup
        // registers.
        angryKid.AddComponent<StartFight>().foesNames.Add("Angry kid");
        angryKid.SetActive(false);
        AngryKidRoomFirstTime firstTime = Add<AngryKidRoomFirstTime>("AngryKidRoomFirstTime", 0, 0);
        firstTime.kabuto = kabuto;
        firstTime.angryKid = angryKid;
        // Spawn 2 of RichNeighbourhood is (3, 1.5), just below the Out EnragedKidHouse door at (3,
        // 2.5), whose scene and object name make up the unlockDoor string.
        Door("Door RichNeighbourhood", 0, -2.6f, "RichNeighbourhood", 2, Movements.Direction.DOWN).unlockDoor = "RichNeighbourhood - Out EnragedKidHouse";
    }

    private static Text Label(string name, float x, float y, string text)
    {
        Text label = Add<Text>(name, x, y);
        label.text = text;
        return label;
    }

    private static GameObject HpBar(string name, float x, float y)
    {
        // A bar starts full at slider value 1, with Hp and MaxHp labels 0.3 and 0.6 to its right.
        GameObject bar = Make(name, x, y);
        bar.AddComponent<Slider>().value = 1;
        Make("Background", x, y, bar);
        Make("Fill", x, y, bar);
        Make("Hp", x + 0.3f, y, bar).AddComponent<Text>();
        Make("MaxHp", x + 0.6f, y, bar).AddComponent<Text>();
        return bar;
    }

    private static StatusIconManager StatusIcons(string name, float x, float y)
    {
        StatusIconManager icons = Add<StatusIconManager>(name, x, y);
        // Four slots 0.2 apart, made as children so that they print as Status/SlotN.
        for (int i = 0; i < 4; i++)
            icons.iconsSlots.Add(Make("Slot" + (i + 1), x + 0.2f * i, y, icons.gameObject).AddComponent<SpriteRenderer>());
        return icons;
    }

    public static void Fight()
    {
        // One object named SkillAnimator carries the player manager, the skill animator and the
        // fight manager.
        GameObject manager = Make("SkillAnimator", 0, 0);
        manager.AddComponent<PlayerManager>();
        manager.AddComponent<SkillAnimator>();
        FightManager fight = manager.AddComponent<FightManager>();
        fight.foeSprites.Add(Add<SpriteRenderer>("Foe", 0, 1));
        fight.foesHpBars.Add(HpBar("Foe HP", 0, 2));
        fight.foesStatusIconManagers.Add(StatusIcons("Foe Status", 0, 1.8f));
        // Index 0 is Mushi on the left at x -2 and index 1 Kabuto on the right at x 2, in the same
        // order for bars and status icons.
        fight.playersHpBars.AddRange(new[] { HpBar("Mushi HP", -2, -1), HpBar("Kabuto HP", 2, -1) });
        fight.playersStatusIconManagers.AddRange(new[] { StatusIcons("Mushi Status", -2, -1.2f), StatusIcons("Kabuto Status", 2, -1.2f) });
        fight.skillAnimationBackground = Shown("SkillAnimationBackground", 0, 0);
        fight.categoryBackground = Shown("CategoryBackground", 0, -2);
        fight.inCategoryBackground = Shown("InCategoryBackground", 0, -2);
        fight.actionDisplayer = Label("ActionText", 0, -1.6f, "");
        fight.attackCategoryText = Label("Attack", -1.5f, -2, "Attack");
        fight.itemsCategoryText = Label("Items", -1.5f, -2.3f, "Items");
        fight.cursorCategoryPositions.AddRange(new[] { Make("Cursor Attack", -1.8f, -2).transform, Make("Cursor Items", -1.8f, -2.3f).transform });
        // Four skill rows 0.3 apart at y -2, -2.3, -2.6 and -2.9, each with a cursor spot at x
        // -1.8 on the same row.
        for (int i = 0; i < 4; i++)
        {
            fight.inCategoryTexts.Add(Label("Skill" + (i + 1), -1.5f, -2 - 0.3f * i, ""));
            fight.cursorInCategoryPositions.Add(Make("Cursor Skill" + (i + 1), -1.8f, -2 - 0.3f * i).transform);
        }
        // The cursor starts on the Attack category spot at (-1.8, -2).
        fight.cursor = Shown("Cursor", -1.8f, -2);
    }
}
