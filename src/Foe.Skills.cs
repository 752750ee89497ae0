/*
 * Gives Foe a table of skill types and FpsShoots, which deals 12 damage to the first targeted
 * player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Foe : Fighter
{
    public Dictionary<string, Type> possibleSkill;

    //Skills
    public void FpsShoots(List<Player> targetedPlayers, List<Foe> targetedFoes) 
    {
        this.DealDamages(this, 12, targetedPlayers[0]);
    }
}
