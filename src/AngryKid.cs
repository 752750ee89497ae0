using System;
using System.Collections.Generic;
using UnityEngine;

public class AngryKid : Foe
{
    public AngryKid()
    {
        name = "AngryKid";
        attack = 4;
        defense = 2;
        maxHp = 20;
        hp = maxHp;
        precision = 100;
        possibleSkill = new Dictionary<string, Type>()
        {
            {"FpsShoots", typeof(FpsShoots) },
            {"Mercy", typeof(Mercy) }
        };
    }
}
