/*
 * Playable character Kabuto; its skill methods are reached by name from the entries in
 * unlockedSkills.
 */
using System.Collections.Generic;

public class Kabuto : Player
{
    public Kabuto() : base()
    {
        name = "Kabuto";
        attack = 6;
        defense = 4;
        hp = 30;
        maxHp = 30;
        precision = 100;
        unlockedSkills = new List<string>() { "Knife throw" };
    }

    //Skills
    public void Firecracker(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        // Hits every listed foe; Firecracker is not in the starting unlockedSkills, so the menu
        // does not offer it.
        foreach (Foe foe in targetedFoes)
        {
            this.DealDamages(this, 15, foe);
        }
    }

    public void Knifethrow(List<Player> targetedPlayers, List<Foe> targetedFoes)
    {
        // Reached from the menu entry "Knife throw" once UseSkill drops the space.
        this.DealDamages(this, 8, targetedFoes[0]);
    }
}
