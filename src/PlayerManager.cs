/*
 * Sets the roster in Awake, which Unity runs before any Start, FightManager's included.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private void Awake()
    {
        Player.players = new List<Player> { new Mushi(), new Kabuto() };
    }
}
