/*
 * Exercises the fight system in two ways. Some tests drive the host program through Play.Run with
 * timed key commands and check the screens it prints, where screen i is the text printed by the
 * i-th "show". The others call the game classes directly and check hit points, stat stages and the
 * objects those calls create. Those direct tests share static state such as
 * FightManager.damageInfos.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// One fight turn of input. Return opens Mushi's skill list, DownArrow moves to Bondage and
    /// Return picks it. The next Return opens Kabuto's list and the last one picks Knife throw, its
    /// first entry. The 7.5 s wait lets the turn play out before the next "show".
    /// </summary>
    private static readonly string[] BondageThenKnifeThrow =
        { "press Return", "wait 0.1", "press DownArrow", "wait 0.1", "press Return", "wait 0.1", "press Return", "wait 0.1", "press Return", "wait 7.5" };

    [Fact]
    public void TheKidsRoomStartsTheFightAndWinningGoesBackToWhereThePlayerWas()
    {
        // Closes a four-line dialogue, steps left, then closes a five-line one, and the first
        // "show" lands in the fight. Six turns follow, each ending in a "show", so they give
        // screens 1 to 6. The final hold, six-line dialogue, UpArrow and Return give screen 7.
        IEnumerable<string> commands = Play.Skip(4).Concat(new[] { "hold LeftArrow 0.1", "wait 0.7" }).Concat(Play.Skip(5)).Append("show")
            .Concat(Enumerable.Repeat(BondageThenKnifeThrow, 6).SelectMany(turn => turn.Append("show")))
            .Concat(new[] { "hold DownArrow 0.6", "wait 0.1" }).Concat(Play.Skip(6)).Concat(new[] { "hold UpArrow 0.5", "press Return", "wait 0.1", "show" });
        string[] screens = Play.Screens(Play.Run("EnragedKidHouse", "French", commands.ToArray()));

        // Screen 0 is the fight entered from the house, with the Angry kid at its full 64 HP.
        Assert.StartsWith("Fight", screens[0]);
        Assert.Contains("Foe (0, 1, 0), sprite Angry kid", screens[0]);
        Assert.Contains("Foe HP/Hp (0.3, 2, 0), text \"64\"", screens[0]);
        // Screens 3, 4 and 5 follow turns three, four and five. After turn four the kid has also
        // hurt both players.
        Assert.Contains("Foe HP/Hp (0.3, 2, 0), text \"23\"", screens[3]);
        Assert.Contains("Mushi HP/Hp (-1.7, -1, 0), text \"22\"", screens[4]);
        Assert.Contains("Kabuto HP/Hp (2.3, -1, 0), text \"10\"", screens[4]);
        Assert.Contains("Foe HP/Hp (0.3, 2, 0), text \"1\"", screens[5]);
        // The sixth turn wins the fight. Screen 6 is back in the house with Mushi where the player
        // stood, and the AngryKid object is gone.
        Assert.StartsWith("EnragedKidHouse", screens[6]);
        Assert.Contains("Player (-0.2, -1.5, 0), sprite Mushi flipped", screens[6]);
        Assert.DoesNotContain("AngryKid (", screens[6]);
        // Screen 7 checks that the player can move again after the fight.
        Assert.StartsWith("EnragedKidHouse", screens[7]);
        Assert.Contains("Player (0, -1.5, 0)", screens[7]);
    }

    [Theory]
    [InlineData("French", "Sélectionner une action pour Mushi", "Mushi utilise Seduction", "Kabuto utilise Knife throw", "Angry kid utilise Pitié")]
    [InlineData("English", "Select an action for Mushi", "Mushi uses Seduction", "Kabuto uses Knife throw", "Angry kid uses Mercy")]
    public void ATurnTakesEachPlayersSkillThenTheFoes(string language, string select, string mushi, string kabuto, string foe)
    {
        // Starts straight in the Fight scene and runs one full turn, printing screens between the
        // menu steps in either language.
        string[] screens = Play.Screens(Play.Run("Fight", language,
            "wait 0.1", "show", "press DownArrow", "show", "press UpArrow", "press Return", "wait 0.1", "show", "press Return", "wait 0.1", "press Return", "wait 0.1", "show",
            "press Return", "wait 0.5", "show", "wait 2", "show", "wait 1.5", "show", "wait 0.5", "show"));

        Assert.Contains("ActionText (0, -1.6, 0), text \"" + select + "\"", screens[0]);
        // DownArrow moves the cursor from y -2 to -2.3, one menu row lower.
        Assert.Contains("Cursor (-1.8, -2, 0)", screens[0]);
        Assert.Contains("Cursor (-1.8, -2.3, 0)", screens[1]);
        Assert.Contains("Skill1 (-1.5, -2, 0), text \"Seduction\"", screens[2]);
        Assert.Contains("Skill2 (-1.5, -2.3, 0), text \"Bondage\"", screens[2]);
        Assert.Contains("Skill1 (-1.5, -2, 0), text \"Knife throw\"", screens[3]);
        Assert.Contains("ActionText (0, -1.6, 0), text \"" + mushi + "\"", screens[4]);
        Assert.Contains("Seduction_0(Clone) (0, -0.25, 0)", screens[4]);
        Assert.Contains("SkillAnimationBackground (", screens[4]);
        // The -1 icon in the foe's first status slot follows Mushi's Seduction.
        Assert.Contains("Foe Status/Slot1 (0, 1.8, 0), sprite -1", screens[5]);
        Assert.Contains("ActionText (0, -1.6, 0), text \"" + kabuto + "\"", screens[5]);
        // Screen 5 catches the foe's HP readout partway down, at 59 with the slider at 0.92
        // (59/64). Screen 6 shows it settled at 52, the 12-point Knife throw loss traced in the
        // damage test.
        Assert.Contains("Foe HP/Hp (0.3, 2, 0), text \"59\"", screens[5]);
        Assert.Contains("Foe HP (0, 2, 0), slider 0.92", screens[5]);
        Assert.Contains("Foe HP/Hp (0.3, 2, 0), text \"52\"", screens[6]);
        Assert.Contains("ActionText (0, -1.6, 0), text \"" + foe + "\"", screens[6]);
        Assert.Contains("Mercy_0(Clone)", screens[6]);
        // Mercy leaves a -1 icon on Kabuto, and the menu returns to Mushi for the next turn.
        Assert.Contains("Kabuto Status/Slot1 (2, -1.2, 0), sprite -1", screens[7]);
        Assert.Contains("ActionText (0, -1.6, 0), text \"" + select + "\"", screens[7]);
    }

    [Fact]
    public void SkillsUseAppliesTheSkillAndPlaysItsAnimation()
    {
        // The skill is used inside a started Fight scene in French.
        Game.Setup("French");
        Game.Start("Fight");
        AngryKid kid = new AngryKid();

        Skills.Use("Seduction", kid, new Mushi());

        Assert.Equal(3, kid.attack);
        // The animation clone exists right after Use and is gone after 1.1 s of game time.
        Assert.True(GameObject.Find("Seduction_0(Clone)"));
        Program.Run("wait 1.1");
        Assert.False(GameObject.Find("Seduction_0(Clone)"));
    }

    [Fact]
    public void DamageTakesTheAttackersModifiedAttackAndTheTargetsDefense()
    {
        Kabuto kabuto = new Kabuto();
        AngryKid kid = new AngryKid();
        // damageInfos is a static queue shared across calls, so it is emptied first to make the
        // Dequeue below return this hit's entry.
        FightManager.damageInfos.Clear();

        kabuto.Knifethrow(null, new List<Foe> { kid });
        Assert.Equal(64 - 8 * 6 / 4, kid.hp);
        FightManager.DamageInfo info = FightManager.damageInfos.Dequeue();
        // The entry names the receiver and carries its new and maximum HP.
        Assert.Equal(("Angry kid", 52, 64), (info.damageReceiver, info.newHpValue, info.maxHp));

        kabuto.ModifyStat(StatModifier.Stat.ATTACK, -1);
        kid.ModifyStat(StatModifier.Stat.DEFENSE, 2);
        // With Kabuto's attack one stage down and the kid's defense two stages up, the loss
        // expected is 8·4/4 = 8, taking 52 to 44.
        kabuto.Knifethrow(null, new List<Foe> { kid });
        Assert.Equal(52 - 8 * 4 / 4, kid.hp);

        // A hit larger than the remaining HP leaves it at 0, not below.
        kabuto.DealDamages(kabuto, 100, kid);
        Assert.Equal(0, kid.hp);
    }

    [Fact]
    public void StatStagesStayBetweenMinusTwoAndTwo()
    {
        StatModifier modifier = new StatModifier();
        // A stage change that overshoots from 0 still returns SUCCESS and clamps to -2. Only a
        // call made at the limit reports TOO_LOW or TOO_HIGH and leaves the stage as it was.
        Assert.Equal(StatModifier.StatModificationResult.SUCCESS, modifier.ModifyStat(-3));
        Assert.Equal((-2, 0.5f), (modifier.stage, modifier.GetModifierValue()));
        Assert.Equal(StatModifier.StatModificationResult.TOO_LOW, modifier.ModifyStat(-1));
        Assert.Equal(-2, modifier.stage);
        Assert.Equal(StatModifier.StatModificationResult.SUCCESS, modifier.ModifyStat(1));
        // The stage multipliers are 0.5 at -2, 0.67 at -1, 1.5 at 1 and 2 at 2.
        Assert.Equal(0.67f, modifier.GetModifierValue());
        Assert.Equal(StatModifier.StatModificationResult.SUCCESS, modifier.ModifyStat(5));
        Assert.Equal((2, 2f), (modifier.stage, modifier.GetModifierValue()));
        Assert.Equal(StatModifier.StatModificationResult.TOO_HIGH, modifier.ModifyStat(1));
        Assert.Equal(StatModifier.StatModificationResult.SUCCESS, modifier.ModifyStat(-1));
        Assert.Equal(1.5f, modifier.GetModifierValue());
    }

    [Fact]
    public void TheKidShowsMercyTwiceThenRagesWhileItsAttackIsLowThenShoots()
    {
        AngryKid kid = new AngryKid();
        Mushi mushi = new Mushi();
        Kabuto kabuto = new Kabuto();
        List<Player> players = new List<Player> { mushi, kabuto };

        // The kid's choice depends on its turn history and its attack stage. The first two turns
        // are Mercy, aimed first at Kabuto and then at Mushi.
        Fighter.SkillInfos turn = kid.ChooseSkill(players, new List<Foe> { kid });
        Assert.Equal(("Mercy", kabuto), (turn.skillName, Assert.Single(turn.targetedPlayers)));
        kid.UseSkill(turn);
        Assert.Equal(-1, kabuto.statModifiers[StatModifier.Stat.ATTACK].stage);

        turn = kid.ChooseSkill(players, new List<Foe> { kid });
        Assert.Equal(("Mercy", mushi), (turn.skillName, Assert.Single(turn.targetedPlayers)));
        kid.UseSkill(turn);

        // The third turn is Rage on itself, taking its attack stage from 0 to 2.
        turn = kid.ChooseSkill(players, new List<Foe> { kid });
        Assert.Equal(("Rage", kid), (turn.skillName, Assert.Single(turn.targetedFoes)));
        kid.UseSkill(turn);
        Assert.Equal(2, kid.statModifiers[StatModifier.Stat.ATTACK].stage);

        // At attack stage 1 the kid shoots both players: Mushi goes 35 → 25 (10·6/6) and Kabuto 30
        // → 15 (10·6/4). Back at stage 0 it chooses Rage again.
        kid.ModifyStat(StatModifier.Stat.ATTACK, -1);
        turn = kid.ChooseSkill(players, new List<Foe> { kid });
        Assert.Equal("FpsShoots", turn.skillName);
        Assert.Equal(players, turn.targetedPlayers);
        kid.UseSkill(turn);
        Assert.Equal((35 - 10 * 6 / 6, 30 - 10 * 6 / 4), (mushi.hp, kabuto.hp));

        kid.ModifyStat(StatModifier.Stat.ATTACK, -1);
        Assert.Equal("Rage", kid.ChooseSkill(players, new List<Foe> { kid }).skillName);
    }

    [Fact]
    public void StatusIconsFillSlotsInOrderAndCloseUpWhenRemoved()
    {
        Game.Setup("French");
        StatusIconManager icons = new GameObject("Icons").AddComponent<StatusIconManager>();
        // Three empty slots, read back by Shown as sprite names, or "none" when a slot has no
        // sprite.
        for (int i = 0; i < 3; i++)
            icons.iconsSlots.Add(new GameObject("Slot").AddComponent<SpriteRenderer>());
        string[] Shown() => icons.iconsSlots.Select(slot => slot.sprite ? slot.sprite.name : "none").ToArray();

        // A stat at stage 0 that has no icon adds nothing.
        icons.DisplayStatModifierIcon(StatModifier.Stat.DEFENSE, 0);
        Assert.Equal(new[] { "none", "none", "none" }, Shown());
        icons.DisplayStatModifierIcon(StatModifier.Stat.ATTACK, -1);
        icons.DisplayStatModifierIcon(StatModifier.Stat.DEFENSE, 2);
        Assert.Equal(new[] { "-1", "2", "none" }, Shown());
        // A stat that already has an icon updates it in place.
        icons.DisplayStatModifierIcon(StatModifier.Stat.ATTACK, -2);
        Assert.Equal(new[] { "-2", "2", "none" }, Shown());
        // Setting ATTACK back to 0 removes its icon and the DEFENSE icon moves up. A new stat then
        // takes the next free slot.
        icons.DisplayStatModifierIcon(StatModifier.Stat.ATTACK, 0);
        Assert.Equal(new[] { "2", "none", "none" }, Shown());
        icons.DisplayStatModifierIcon(StatModifier.Stat.ATTACK, 1);
        Assert.Equal(new[] { "2", "1", "none" }, Shown());
        icons.DisplayStatModifierIcon(StatModifier.Stat.DEFENSE, -2);
        Assert.Equal(new[] { "-2", "1", "none" }, Shown());
    }
}
