/*
 * Base for playable characters; the static players list is the roster each fight reads.
 */
using System.Collections.Generic;

public abstract class Player : Fighter
{
    public List<string> unlockedSkills = new List<string>();
    public static List<Player> players = new List<Player>();

    protected Player()
    {

    }
}
