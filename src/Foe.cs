using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Foe : Fighter
{
    public Dictionary<string, Type> possibleSkill;

    protected Foe()
    {
    }

    /// <summary>
    /// Make the enemy choose a skill.
    /// </summary>
    public SkillInfos ChooseSkill(List<Player> players, List<Foe> foes)
    {
        int idSkill = UnityEngine.Random.Range(0, possibleSkill.Count);
        string skillToUse = new List<string>(possibleSkill.Keys)[idSkill];
        possibleSkill[skillToUse].GetMethod("targetedFoesChoice").Invoke(Activator.CreateInstance(possibleSkill[skillToUse]), new object[] { players, foes });
        return new SkillInfos(skillToUse, null, foes);
    }

    //Skills
    public void FpsShoots(List<Player> targetedPlayers, List<Foe> targetedFoes) 
    {
        this.DealDamages(this, 12, targetedPlayers[0]);
    }
}
