/*
 * Holds each name's skill list and runs skills by name through reflection. Use and Check store the
 * foe and player in static fields, strip spaces and hyphens from the skill name, and invoke the
 * private static method with that name. That method reads the stored fields, and several such
 * methods start an animation through Animate.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Skills : MonoBehaviour
{
    public static Dictionary<string, List<string>> skills = new Dictionary<string, List<string>>{
        {"Mushi", new List<string> {

                "Seduction",
                "Bondage",
                "Swarm of Hoplia Coerulea",
                "Belittling"
            }
        },
        {"Kabuto", new List<string> {

                "Knife throw",
                "Firecracker",
                "Feint",
                "ratPack"
            }
        },
        {"angry kid", new List<string> {
                "Fps shoot",
            }
        },
        {"glass-blower", new List<string> {
                "Graphites"
         }
        },
        {"jeweler", new List<string> {
                "La parure",
                "Perce-oreille"
            }
        },
        {"vegetable seller", new List<string> {
                "Rotten tomatoes"
            }
        },
        {"clairvoyant", new List<string> {
                "Sharp cards"
         }
        },
        {"butcher", new List<string> {
                "Cleaver"
            }
        }

    };
    private static Foe foe;
    private static Player player;
    private static string skillName;
    public static bool isAnimating;
    private static SkillAnimator skillAnimator;

    public static void Use(string _skillName, Foe _foe, Player _player)
    {
        skillName = _skillName;
        player = _player;
        foe = _foe;
        // For example, "Swarm of Hoplia Coerulea" becomes SwarmofHopliaCoerulea and
        // "Perce-oreille" becomes Perceoreille; case is kept, so the method name must match
        // exactly.
        string funcName = skillName.Replace(" ", "");
        funcName = funcName.Replace("-", "");
        typeof(Skills).GetMethod(funcName, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    public static bool Check(string skillName, Foe _foe, Player _player)
    {
        foe = _foe;
        player = _player;
        string funcName = skillName.Replace(" ", "");
        funcName = funcName.Replace("-", "");
        // Looks for an optional method with the "Check" prefix; a skill without one is always
        // usable.
        System.Reflection.MethodInfo mi = typeof(Skills).GetMethod("Check" + funcName, BindingFlags.Static | BindingFlags.NonPublic);
        if (mi != null)
            return (bool)mi.Invoke(null, null);
        return true;
    }

    private static void Animate(string skillName, int nbSprites)
    {
        isAnimating = true;
        // The SkillAnimator object is found by name once and cached; Unity's null check also
        // treats a destroyed animator from an earlier scene as missing, so it is found again.
        if (!skillAnimator)
        {
            skillAnimator = GameObject.Find("SkillAnimator").GetComponent<SkillAnimator>();
        }
        // The coroutine is started by name, with a tuple of skill name and player name as its
        // single argument.
        skillAnimator.StartCoroutine("AnimateSkill", (skillName, player.name));
    }

    private static void Seduction()
    {
        // Multiplying before dividing scales the value to three quarters; for example 8 becomes
        // 24, then 6.
        foe.attack *= 3;
        foe.attack /= 4;
        Animate(skillName, 28);
    }

    private static void Bondage()
    {
        Animate(skillName, 18);
    }

    private static void SwarmofHopliaCoerulea()
    {
        foe.precision *= 3;
        foe.precision /= 4;
        Animate(skillName, 48);
    }

    private static void Belittling()
    {
        Animate(skillName, 12);
    }

    private static void Knifethrow()
    {
        Animate(skillName, 17);
    }

    private static void Firecracker()
    {
        Animate(skillName, 22);
    }

    private static void Feint()
    {
    }

    private static void ratPack()
    {
        // Unity's integer Range excludes the upper bound, so this gives 1 to 4.
        int nbRats = Random.Range(1, 5);
        for (int i = 0; i < nbRats; i++)
        {
        }
    }

    private static Player getPlayerTargeted()
    {
        // Draws again until it picks a player with hp above 0, so at least one such player must
        // exist or the loop does not end; the choice is also stored in the static player field.
        int index = Random.Range(0, Player.players.Count);
        player = Player.players[index];
        while (player.hp <= 0)
        {
            index = Random.Range(0, Player.players.Count);
            player = Player.players[index];
        }
        return player;
    }

    private static void Graphites()
    {
        int index = Random.Range(0, Player.players.Count);
    }

    private static void Laparure()
    {
        getPlayerTargeted();
    }

    private static void Perceoreille()
    {
        int index = Random.Range(0, Player.players.Count);
    }

    private static void Rottentomatoes()
    {
        int index = Random.Range(0, Player.players.Count);
    }
    private static void Sharpcards()
    {
        int index = Random.Range(0, Player.players.Count);
    }
    private static void Cleaver()
    {
        int index = Random.Range(0, Player.players.Count);
    }
}
