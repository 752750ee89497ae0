/*
 * Base for players and foes: holds raw stats and per-stat modifiers, finds skills by name through
 * reflection, and turns damage into hp loss while queueing the result for FightManager to animate.
 */
using System.Collections.Generic;

public class Fighter
{
    public string name;
    public int attack;
    public int defense;
    public int hp;
    public int maxHp;
    public int precision;
    public Dictionary<StatModifier.Stat, StatModifier> statModifiers;

    public Fighter()
    {
        this.precision = 100;
        // Only attack and defense have modifiers; GetModifiedStat and ModifyStat index this
        // dictionary, so any other stat throws KeyNotFoundException.
        statModifiers = new Dictionary<StatModifier.Stat, StatModifier>()
        {
            {StatModifier.Stat.ATTACK, new StatModifier() },
            {StatModifier.Stat.DEFENSE, new StatModifier() }
        };
        
    }

    public struct SkillInfos
    {
        public string skillName;
        public List<Player> targetedPlayers;
        public List<Foe> targetedFoes;

        public SkillInfos(string _skillName, List<Player> _targetedPlayers, List<Foe> _targetedFoes)
        {
            this.skillName = _skillName;
            this.targetedPlayers = _targetedPlayers;
            this.targetedFoes = _targetedFoes;
        }
    }

    /// <summary>
    /// Use a skill.
    /// </summary>
    public void UseSkill(SkillInfos skillInfos)
    {
        //Remove whitespaces - it is used when choosing a skill in a category
        string skillname = skillInfos.skillName.Replace(" ", "");
        // "Knife throw" becomes Knifethrow; a name with no matching public method makes GetMethod
        // return null, and Invoke then throws.
        skillname = skillname.Replace("-", "");
        this.GetType().GetMethod(skillname).Invoke(this, new object[] { skillInfos.targetedPlayers, skillInfos.targetedFoes });
    }

    //Modifiers-----
    public void TakeDamages(int damages)
    {
        // Integer division by raw defense, not the modified value: 48 damage against defense 4
        // removes 12 hp, and defense 0 throws DivideByZeroException.
        this.hp -= damages / this.defense;

        if (this.hp < 0)
        {
            this.hp = 0;
        }
    }


    public int GetModifiedStat(StatModifier.Stat stat)
    {
        float modifier = statModifiers[stat].GetModifierValue();
        //Attack
        if (stat == StatModifier.Stat.ATTACK)
        {
            // Rounded to the nearest int after scaling by the modifier.
            return (int)(UnityEngine.Mathf.Round(this.attack * modifier));
        }
        else if(stat == StatModifier.Stat.DEFENSE)
        {
            return (int)(UnityEngine.Mathf.Round(this.defense * modifier));
        }
        else
        {
            return 0;
        }
    }

    public void DealDamages(Fighter attacker, int attackDamages, Fighter target)
    {
        // Raw damage is the skill's base times the attacker's modified attack: Knifethrow by
        // Kabuto with a modifier of 1 gives 8 * 6 = 48. The queued hp is read after the hit.
        target.TakeDamages(attackDamages * attacker.GetModifiedStat(StatModifier.Stat.ATTACK));
        FightManager.damageInfos.Enqueue(new FightManager.DamageInfo(target.name, target.hp, target.maxHp));
    }

    public StatModifier.StatModificationResult ModifyStat(StatModifier.Stat stat, int stageModifier)
    {
        return statModifiers[stat].ModifyStat(stageModifier);
    }
}
