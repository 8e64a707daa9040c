/*
 * Weapon slot; its tooltip field starts as "TooltipWeapon" but stays separate from ItemSlot's
 * Tooltip property.
 */
using UnityEngine;

public class WeaponSlot : ItemSlot
{
    public const string category = "Weapon";
    public string name;
    public string type;
    public bool use;
    public byte upgrade;
    public int coatingValue;
    public int coatingMaxValue = 255;

    int atk;

    public string tooltip = "TooltipWeapon";
    public Sprite inventoryItemImage;
}
