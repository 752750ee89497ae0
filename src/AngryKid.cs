/*
 * Defines one foe with fixed stats and a short turn script: ChooseSkill returns a skill name with
 * its targets, and FightManager later runs the public method of that name through
 * Fighter.UseSkill.
 */
using System.Collections.Generic;
using UnityEngine;

public class AngryKid : Foe
{
    public AngryKid() : base()
    {
        name = "Angry kid";
        attack = 4;
        defense = 4;
        maxHp = 64;
        hp = 64;
    }

    public override Fighter.SkillInfos ChooseSkill(List<Player> players, List<Foe> foes)
    {
        // usedSkills grows only through Mercy and Rage, so the first two turns are always Mercy
        // aimed at the player with the highest modified attack.
        if (usedSkills.Count < 2)
        {
            usedSkills.Add("Mercy");
            List<Player> playerTargeted = new List<Player> { Foe.GetPlayerWithHighestAttack(players) };
            return new SkillInfos("Mercy", playerTargeted, new List<Foe>());
        }
        // While the foe's own attack stage is below 1 it uses Rage on itself; from stage 1 up,
        // turns fall through to FpsShoots on every player.
        if (statModifiers[StatModifier.Stat.ATTACK].stage < 1)
        {
            usedSkills.Add("Rage");
            List<Foe> foeTargeted = new List<Foe> { this };
            return new SkillInfos("Rage", new List<Player>(), foeTargeted);
        }

        return new SkillInfos("FpsShoots", players, new List<Foe>());
    }

    public void FpsShoots(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        foreach (Player targetedPlayer in targetedPlayers)
        {
            // Each hit is 10 times this foe's modified attack, then divided by the target's
            // defense in Fighter.TakeDamages.
            DealDamages(this, 10, targetedPlayer);
        }
    }

    public void Mercy(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        targetedPlayers[0].ModifyStat(StatModifier.Stat.ATTACK, -1);
    }

    public void Rage(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        targetedFoes[0].ModifyStat(StatModifier.Stat.ATTACK, 2);
    }
}
