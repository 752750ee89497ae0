/*
 * Adds stat modifier images and sprites to StatusIconManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class StatusIconManager : MonoBehaviour
{
    public List<Image> statModifierImages;
    public List<Sprite> attackModifierImages;
}
