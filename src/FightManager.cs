/*
 * Runs the turn-based fight scene as one endless coroutine. Each turn first collects one menu
 * choice per entry in Player.players through keyboard polling, then plays those choices in order,
 * then lets each foe choose and play a skill. Skills run in Fighter subclasses and only change
 * fighter data and push entries into the static damageInfos queue; this class animates the skill,
 * drains that queue into health bar animations, refreshes status icons and removes foes at zero
 * hp. HP bars and icon managers are looked up by fighter name, so a repeated name makes later
 * fighters overwrite earlier entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FightManager : MonoBehaviour
{
    /// <summary>
    /// Choices made so far this turn; its Count also serves as the index of the player who is
    /// choosing now.
    /// </summary>
    List<PlayerAction> playerActions = new List<PlayerAction>();
    /// <summary>
    /// Action being built: ValidateCategory fills the category, and ValidateInCategory fills the
    /// rest, adds it to playerActions and resets it.
    /// </summary>
    PlayerAction currentPlayerAction = new PlayerAction("", "", null);
    /// <summary>
    /// The list the cursor moves over: the category names, or the choosing player's unlockedSkills
    /// once Attack is picked.
    /// </summary>
    List<string> currentActionList;
    /// <summary>
    /// Index into currentActionList of the highlighted entry.
    /// </summary>
    int currentActionIndex;
    /// <summary>
    /// On-screen slot the cursor sits in; it differs from currentActionIndex once the list has
    /// scrolled.
    /// </summary>
    int currentCursorPosition;
    public GameObject cursor;
    public Text attackCategoryText, itemsCategoryText;
    public List<Text> inCategoryTexts;
    public Text actionDisplayer;
    /// <summary>
    /// Matched by index to Player.players and foes, so each list needs at least as many bars as
    /// there are fighters.
    /// </summary>
    public List<GameObject> playersHpBars, foesHpBars;
    public List<SpriteRenderer> foeSprites;
    public GameObject categoryBackground, inCategoryBackground, skillAnimationBackground;
    public List<StatusIconManager> foesStatusIconManagers, playersStatusIconManagers;
    Dictionary<String, GameObject> nameToHpBar = new Dictionary<string, GameObject>();
    Dictionary<String,StatusIconManager> statusIconManagers = new Dictionary<string, StatusIconManager>();

    public List<Transform> cursorCategoryPositions = new List<Transform>();
    public List<Transform> cursorInCategoryPositions = new List<Transform>();

    /// <summary>
    /// Static and created once with a single AngryKid; KillFoe removes entries from this same list,
    /// and skills are handed it as their foe list.
    /// </summary>
    public static List<Foe> foes = new List<Foe>() { new AngryKid() };

    public struct DamageInfo
    {
        public string damageReceiver;
        public int newHpValue;
        public int maxHp;


        public DamageInfo(string _damageReceiver, int _newHpValue, int _maxHp)
        {
            damageReceiver = _damageReceiver;
            newHpValue = _newHpValue;
            maxHp = _maxHp;
        }
    }

    /// <summary>
    /// Filled by Fighter.DealDamages during a skill and emptied by ApplyDamages right after, so
    /// each entry holds the target's hp as it was when enqueued.
    /// </summary>
    public static Queue<DamageInfo> damageInfos = new Queue<DamageInfo>();
    /// <summary>
    /// Number of ApplyDamage coroutines still animating; ApplyDamages waits until it is zero.
    /// </summary>
    int runningDamages;
    private struct PlayerAction
    {
        /// <summary>
        /// ValidateCategory compares against the literal "Attack", so this entry's text decides
        /// which choice opens the skill list.
        /// </summary>
        public static List<string> actionCategories = new List<string>() { "Attack", "Items" };
        public string actionCategory;
        public string selectedAction;
        public Player player;

        public PlayerAction(string _actionCategory, string _selectedAction, Player _player)
        {
            this.actionCategory = _actionCategory;
            this.selectedAction = _selectedAction;
            this.player = _player;
        }
    }

    public struct StatusInfo
    {
        public string statusReceiver;
        public string statusName;

        public StatusInfo(string _statusReceiver, string _statusName)
        {
            this.statusReceiver = _statusReceiver;
            this.statusName = _statusName;
        }
    }

    /// <summary>
    /// The lookup tables read Player.players, which PlayerManager sets in Awake, and Unity runs
    /// every Awake before any Start.
    /// </summary>
    void Start()
    {
        currentActionList = PlayerAction.actionCategories;
        DisplayCategories();

        FillNameToHpBar();
        InitiateHealthBars();
        LoadFoeSprites();
        FillStatusIconManagers();

        // TurnsLoop never ends by itself; the fight is left through SceneChanger once the last foe
        // is removed.
        StartCoroutine("TurnsLoop");
    }

    void Update()
    {
    }

    void FillStatusIconManagers()
    {
        // The i-th player uses the i-th icon manager, and foes do the same with their own list.
        for (int i = 0; i < Player.players.Count; i++)
        {
            statusIconManagers[Player.players[i].name] = playersStatusIconManagers[i];
        }

        for (int i = 0; i < foes.Count; i++)
        {
            statusIconManagers[foes[i].name] = foesStatusIconManagers[i];
        }
    }

    void LoadFoeSprites()
    {
        for (int i = 0; i < foes.Count; i++)
        {
            // The path is built from the foe's name, e.g. Sprites/FightInterface/Foes/Angry kid;
            // Resources.Load returns null when no sprite is found there.
            foeSprites[i].sprite = Resources.Load<Sprite>("Sprites/FightInterface/Foes/" + foes[i].name);
        }
    }

    void InitiateHealthBars()
    {
        for(int i = 0; i < foes.Count; i++)
        {
            GameObject hpBar = foesHpBars[i];
            // Child 2 holds the current hp and child 3 the "/ max" text; LowerHps parses child 2
            // back to an int, so it has to stay a plain number.
            hpBar.transform.GetChild(2).GetComponent<Text>().text = foes[i].hp.ToString();
            hpBar.transform.GetChild(3).GetComponent<Text>().text = "/ " + foes[i].maxHp.ToString();
        }

        for(int i = 0; i < Player.players.Count; i++)
        {
            GameObject hpBar = playersHpBars[i];
            hpBar.transform.GetChild(2).GetComponent<Text>().text = Player.players[i].hp.ToString();
            hpBar.transform.GetChild(3).GetComponent<Text>().text = "/ " + Player.players[i].maxHp.ToString();
        }
    }

    void FillNameToHpBar()
    {
        for (int i = 0; i < foes.Count; i++)
        {
            nameToHpBar[foes[i].name] = foesHpBars[i];
        }

        for (int i = 0; i < Player.players.Count; i++)
        {
            nameToHpBar[Player.players[i].name] = playersHpBars[i];
        }
    }

    IEnumerator TurnsLoop()
    {
        while (true)
        {
            // Each turn finishes completely before the next one starts.
            yield return PlayTurn();
        }
    }

    IEnumerator PlayTurn()
    {
        playerActions = new List<PlayerAction>();
        // One SelectPlayerAction per player, in roster order; each pass adds exactly one entry.
        while (playerActions.Count < Player.players.Count)
        {
            yield return SelectPlayerAction();
        }

        // Hides the menu while actions play; the cursor comes back at the end of the turn, and
        // DisplayCategories shows the menu again on the next selection.
        categoryBackground.SetActive(false);
        attackCategoryText.gameObject.SetActive(false);
        itemsCategoryText.gameObject.SetActive(false);
        cursor.SetActive(false);

        // All players act before any foe, in the order they chose.
        foreach (var playerAction in playerActions)
        {
            yield return PlayPlayerAction(playerAction);
        }

        foreach (var foe in foes)
        {
            yield return PlayFoeAction(foe);
        }
        cursor.SetActive(true);
    }

    IEnumerator WinFight()
    {
        SceneChanger.GetBackFromFight();
        yield return null;
    }

    /// <summary>
    /// Removes the foe and, when none remain, hands control back to SceneChanger.
    /// </summary>
    IEnumerator KillFoe(Foe foe)
    {
        foes.Remove(foe);
        if(foes.Count == 0)
        {
            yield return WinFight();
        }
    }
    IEnumerator LowerHps(GameObject hpBar, int newHpValue, int maxHp)
    {
        Text hpDisplayer = hpBar.transform.GetChild(2).GetComponent<Text>();
        // Starts from the number on screen, not from the fighter's stored hp, so each hit animates
        // from whatever the bar last showed.
        int currentHpValue = int.Parse(hpDisplayer.text);

        // hpDiff sets the step delay so the whole drop takes about one second: from 64 to 52 gives
        // 12 steps of 1/12 s. When the new value equals the shown one, the loop is skipped and the
        // delay is never computed.
        int hpDiff = currentHpValue - newHpValue;

        while (currentHpValue != newHpValue)
        {
            currentHpValue--;
            hpDisplayer.text = currentHpValue.ToString();
            // The slider shows the fraction of max hp, e.g. 52 / 64 = 0.8125.
            hpBar.GetComponent<Slider>().value = (float)currentHpValue / maxHp;
            yield return new WaitForSeconds(1.0f / hpDiff);
        }
    }
    IEnumerator ApplyDamage(DamageInfo damageInfo)
    {
        // Looks the bar up by receiver name; a name missing from nameToHpBar throws
        // KeyNotFoundException.
        GameObject hpBar = nameToHpBar[damageInfo.damageReceiver];
        runningDamages++;
        yield return LowerHps(hpBar, damageInfo.newHpValue, damageInfo.maxHp);
        runningDamages--;
        // Only the foes list is searched, so only a foe at zero hp goes through KillFoe.
        Foe foe = foes.Find(f => f.name == damageInfo.damageReceiver);
        if(foe != null && foe.hp == 0)
        {
            yield return KillFoe(foe);
        }
    }

    IEnumerator ApplyDamages()
    {
        // Each entry gets its own coroutine, so hits on different fighters animate at the same
        // time. StartCoroutine runs ApplyDamage up to its first yield straight away, so
        // runningDamages is already counted before the wait below.
        while(damageInfos.Count != 0)
        {
            StartCoroutine("ApplyDamage", damageInfos.Dequeue());
        }
        // A fixed pause comes first, then the loop checks every frame until each started
        // ApplyDamage has finished.
        yield return new WaitForSeconds(1.25f);
        while (runningDamages > 0)
        {
            yield return null;
        }
    }

    void RefreshFighterIcons(Fighter fighter)
    {
        foreach (var stat in fighter.statModifiers.Keys)
        {
            // Every stat's current stage is sent, zero included, so the icon manager can also
            // remove icons whose stage has gone back to zero.
            statusIconManagers[fighter.name].DisplayStatModifierIcon(stat, fighter.statModifiers[stat].stage);
        }
    }

    void RefreshIcons()
    {
        foreach (var player in Player.players)
        {
            RefreshFighterIcons(player);
        }

        foreach (var foe in foes)
        {
            RefreshFighterIcons(foe);
        }
    }

    /// <summary>
    /// Apply the effect of a skill, ie the damages and the application of status modifiers.
    /// </summary>
    IEnumerator ApplySkillEffects()
    {
        // Skips the damage wait when the skill queued nothing, as with Mercy or Rage.
        if (damageInfos.Count > 0)
            yield return ApplyDamages();
        // Icons are refreshed only after the hp animations have finished.
        RefreshIcons();
    }

    //Phrase displayer
    void DisplayAction(string user, string action)
    {
        // The verb and the action go through Translate; the user name is shown as stored.
        actionDisplayer.text = user + " " + Translate.translate("utilise") + " " + Translate.translate(action);
    }

    void DisplayPlayerSelectAction(string player)
    {
        actionDisplayer.text = Translate.translate("Sélectionner une action pour") + " " + player;
    }


    IEnumerator AnimateSkill(string skillname, string user)
    {
        skillAnimationBackground.SetActive(true);
        // Skill name and user travel as one tuple; SkillAnimator builds the animation asset path
        // from both.
        yield return this.GetComponent<SkillAnimator>().AnimateSkill((skillname, user));
        skillAnimationBackground.SetActive(false);
    }

    IEnumerator PlayPlayerAction(PlayerAction playerAction)
    {
        DisplayAction(playerAction.player.name, playerAction.selectedAction);
        // Only Attack choices have an effect; any other category shows its text and ends.
        if (playerAction.actionCategory == "Attack")
        {
            //Animate the skill
            yield return AnimateSkill(playerAction.selectedAction, playerAction.player.name);

            //Use the skill
            playerAction.player.UseSkill(new Fighter.SkillInfos(playerAction.selectedAction, new List<Player>(), foes));
            // The skill gets an empty player list and the live foes list, so player skills can
            // only target foes, and single-target ones hit the first foe.
            yield return ApplySkillEffects();
        }
    }

    IEnumerator PlayFoeAction(Foe foe)
    {
        // The foe picks from the live lists; its skill name is translated as a foe skill, and
        // DisplayAction then passes it through the general table as well.
        var skillInfos = foe.ChooseSkill(Player.players, foes);
        DisplayAction(foe.name, Translate.TranslateFoeSkill(skillInfos.skillName));

        //Animate the skill
        yield return AnimateSkill(skillInfos.skillName, foe.name);

        //Use the skill
        foe.UseSkill(skillInfos);
        yield return ApplySkillEffects();

    }

    IEnumerator SelectPlayerAction()
    {
        // playerActions.Count indexes the player choosing now, which keeps this in step with
        // ValidateCategory and ValidateInCategory.
        DisplayPlayerSelectAction(Player.players[playerActions.Count].name);
        DisplayCategories();
        // Two stages: pick a category, then pick an entry inside it.
        yield return SelectActionCategory();
        yield return SelectActionInCategory();
    }

    IEnumerator SelectActionCategory()
    {
        // Checks the keys once per frame until validate is pressed.
        while (!Input.GetKeyDown(Controls.validate))
        {
            if (Input.GetKeyDown(Controls.down))
            {
                CursorDown(cursorCategoryPositions);
            }
            if (Input.GetKeyDown(Controls.up))
            {
                CursorUp(cursorCategoryPositions);
            }

            yield return null;
        }

        // Waits one frame after validate: GetKeyDown stays true for the whole frame, and without
        // the wait the next menu loop would see the same press and validate at once.
        yield return null;
        ValidateCategory();
    }

    void ValidateCategory()
    {
        // currentActionList still holds the categories here; choosing "Attack" swaps it for the
        // choosing player's skills, otherwise the category list stays the shown list.
        currentPlayerAction.actionCategory = currentActionList[currentActionIndex];
        if (currentPlayerAction.actionCategory == "Attack")
        {
            currentActionList = Player.players[playerActions.Count].unlockedSkills;
        }
        currentCursorPosition = 0;
        // Both the slot and the index restart at the top of the new list.
        cursor.transform.position = cursorInCategoryPositions[currentCursorPosition].position;

        currentActionIndex = 0;
        DisplayInCategories();
    }

    IEnumerator SelectActionInCategory()
    {
        while (!Input.GetKeyDown(Controls.validate))
        {
            if (Input.GetKeyDown(Controls.down))
            {
                CursorDown(cursorInCategoryPositions);
            }
            if (Input.GetKeyDown(Controls.up))
            {
                CursorUp(cursorInCategoryPositions);
            }

            // Redrawn every frame so scrolling shows at once.
            DisplayInCategoryTexts();

            yield return null;
        }

        yield return null;
        ValidateInCategory();
    }

    void DisplayInCategoryTexts()
    {
        // The first visible entry is the highlighted index minus the cursor slot: with five
        // skills, three text slots, index 3 and slot 2, entries 1 to 3 are shown. The loop stops
        // when either the slots or the entries run out.
        int firstIndexToDisplay = currentActionIndex - currentCursorPosition;
        for (int i = 0, index = i + firstIndexToDisplay; i < inCategoryTexts.Count && index < currentActionList.Count; i++, index = i + firstIndexToDisplay)
        {
            inCategoryTexts[i].text = currentActionList[index];
        }
    }

    void CursorDown(List<Transform> menuPositions)
    {
        // Stops at the last entry of currentActionList.
        if (currentActionIndex + 1 >= currentActionList.Count)
            return;
        currentActionIndex++;

        //Check if not outside
        if (currentCursorPosition + 1 < cursorInCategoryPositions.Count)
        {
            // The slot moves down only while a further in-category slot exists; past that, the
            // index still moves and the list scrolls under a fixed cursor. This limit uses
            // cursorInCategoryPositions in both menus.
            currentCursorPosition++;
            cursor.transform.position = menuPositions[currentCursorPosition].position;
        }

    }

    void CursorUp(List<Transform> menuPositions)
    {
        // Stops at the first entry; the slot moves up only while above the top slot, otherwise the
        // list scrolls back.
        if (currentActionIndex == 0)
            return;
        currentActionIndex--;

        //Check if not outside
        if (currentCursorPosition > 0)
        {
            currentCursorPosition--;
            cursor.transform.position = menuPositions[currentCursorPosition].position;

        }
    }

    void ValidateInCategory()
    {
        // PlayerAction is a struct, so the list keeps its own copy and the reset below leaves the
        // stored action unchanged.
        currentPlayerAction.selectedAction = currentActionList[currentActionIndex];
        currentPlayerAction.player = Player.players[playerActions.Count];
        playerActions.Add(currentPlayerAction);
        currentPlayerAction = new PlayerAction("", "", null);
        // Puts the menu back on the categories for the next player.
        currentActionList = PlayerAction.actionCategories;
        DisplayCategories();

        currentActionIndex = 0;
        currentCursorPosition = 0;
        cursor.transform.position = cursorCategoryPositions[currentActionIndex].position;
    }

    void DisplayCategories()
    {
        // Shows the category menu and hides the skill texts and the animation background.
        skillAnimationBackground.SetActive(false);
        inCategoryBackground.SetActive(false);
        categoryBackground.SetActive(true);
        attackCategoryText.gameObject.SetActive(true);
        itemsCategoryText.gameObject.SetActive(true);
        foreach (Text text in inCategoryTexts)
        {
            text.gameObject.SetActive(false);
        }
    }
    void DisplayInCategories()
    {
        categoryBackground.SetActive(false);
        inCategoryBackground.SetActive(true);
        foreach (Text text in inCategoryTexts)
        {
            // Texts are emptied here and filled on the next frame by DisplayInCategoryTexts.
            text.text = "";
            text.gameObject.SetActive(true);
        }
    }
}
