using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusIconManager : MonoBehaviour
{
    public List<Image> statModifierImages;
    public List<Sprite> attackModifierImages;
    void Start()
    {

    }
    void Update()
    {

    }

    public void DisplayStatModifierIcon(StatModifier.Stat stat, int stageModifier)
    {
        string imageToLoad = "";
        if (stat == StatModifier.Stat.ATTACK)
        {
            imageToLoad = "Sprites/FightInterface/Statuses/" + (2 + stageModifier);
        }
        else if (stat == StatModifier.Stat.DEFENSE)
        {
            imageToLoad = "Sprites/FightInterface/Statuses/" + (8 + stageModifier);
        }

        Image modifierImage = statModifierImages[(int)stat];
        Sprite image = Resources.Load<Sprite>(imageToLoad);
        modifierImage.sprite = image;
    }

}
