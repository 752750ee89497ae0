/*
 * Shows one icon per nonzero stat modifier in a row of sprite slots, filled left to right.
 * displayedIcons maps each shown stat to its slot, and currentIconSlotIndex is the next free slot;
 * removing an icon shifts the later ones left so the row has no gaps.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StatusIconManager : MonoBehaviour
{
    private Dictionary<StatModifier.Stat, SpriteRenderer> displayedIcons = new Dictionary<StatModifier.Stat, SpriteRenderer>();

    private int currentIconSlotIndex = 0;
    public List<SpriteRenderer> iconsSlots;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Updates an existing icon or adds a new one, depending on whether the stat is already shown.
    /// </summary>
    public void DisplayStatModifierIcon(StatModifier.Stat stat, int stage)
    {
        if (displayedIcons.ContainsKey(stat))
        {
            ReplaceIcon(stat, stage);
            return;
        }
        AddIcon(stat, stage);      
    }

    private Sprite GetIconSprite(StatModifier.Stat stat, int stage)
    {
        // One sprite per stat and stage, e.g. StatusIcons/ATTACK/-1.
        return Resources.Load<Sprite>("Sprites/FightInterface/StatusIcons/" + stat.ToString() + "/" + stage.ToString());
    }

    private void AddIcon(StatModifier.Stat stat, int stage)
    {
        // Stage 0 has no icon, so nothing is added.
        if (stage == 0)
        {
            return;
        }

        iconsSlots[currentIconSlotIndex].sprite = GetIconSprite(stat, stage);
        displayedIcons[stat] = iconsSlots[currentIconSlotIndex];
        currentIconSlotIndex++;
    }

    private void ReplaceIcon(StatModifier.Stat stat, int stage)
    {
        if (stage == 0)
        {
            RemoveIcon(stat);
            return;
        }
        displayedIcons[stat].sprite = GetIconSprite(stat, stage);
    }

    private void RemoveIcon(StatModifier.Stat stat)
    {
        // After this the index points at the last used slot, which ends up empty.
        currentIconSlotIndex--;
        int i = 0;
        Debug.Log("currentIconSlotIndex: " + currentIconSlotIndex);
        // Finds the slot holding the stat being removed.
        while (iconsSlots[i] != displayedIcons[stat])
        {
            i++;
        } 

        // Example: slots hold ATTACK then DEFENSE and ATTACK is removed; slot 0 takes DEFENSE's
        // sprite, DEFENSE is remapped to slot 0, and slot 1 is cleared below.
        while (i < currentIconSlotIndex)
        {
            iconsSlots[i].sprite = iconsSlots[i + 1].sprite;
            foreach (var movedStat in new List<StatModifier.Stat>(displayedIcons.Keys))
            {
                if (displayedIcons[movedStat] == iconsSlots[i + 1])
                    displayedIcons[movedStat] = iconsSlots[i];
            }
            i++;
        }
        iconsSlots[currentIconSlotIndex].sprite = null;
        displayedIcons.Remove(stat);
    }
}
