/*
 * Maps a foe name to one shared Foe instance, looked up by exact name.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoeManager : MonoBehaviour
{
    public static Dictionary<string, Foe> foes = new Dictionary<string, Foe>()
    {
        { "Angry kid", new AngryKid()}
    };
}
