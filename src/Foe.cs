/*
 * Base for enemies: adds a record of used skill names and a turn-choice method that each foe
 * implements.
 */
using System.Collections.Generic;

public abstract partial class Foe : Fighter
{
    public List<string> usedSkills = new List<string>();

    protected Foe() : base() { }

    public abstract Fighter.SkillInfos ChooseSkill(List<Player> players, List<Foe> foes);

    protected static Player GetPlayerWithHighestAttack(List<Player> players)
    {
        // Keeps the first player on a tie; an empty list throws ArgumentOutOfRangeException.
        Player player = players[0];
        foreach (Player playerFromList in players)
        {
            if (playerFromList.GetModifiedStat(StatModifier.Stat.ATTACK) > player.GetModifiedStat(StatModifier.Stat.ATTACK))
            {
                player = playerFromList;
            }
        }
        return player;
    }
}
