/*
 * Playable character Mushi with two menu skills, each acting on the first foe in the list.
 */
using System.Collections.Generic;

public class Mushi : Player
{
    public Mushi() : base()
    {
        name = "Mushi";
        attack = 4;
        defense = 6;
        hp = 35;
        maxHp = 35;
        precision = 100;
        unlockedSkills = new List<string>() { "Seduction", "Bondage"};
    }

    //Skills
    public void Bondage(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        DealDamages(this, 5, targetedFoes[0]);
    }

    public void Seduction(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        // Lowers the foe's attack stage by one and deals no damage, so nothing is queued for hp
        // animation.
        targetedFoes[0].ModifyStat(StatModifier.Stat.ATTACK, -1);
    }
}
