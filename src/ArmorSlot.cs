/*
 * Extends ItemSlot with armor-specific fields and a constant "Armor" category, the same tag
 * ItemDatabase uses for armor.
 */
using UnityEngine;

public class ArmorSlot : ItemSlot {

    public const string category = "Armor"; // const are read-only;

    public string name;
    public string type;
    public bool use;
    public byte upgrade;
    private int def;
    public string tooltip;

    public UnityEngine.Sprite inventoryItemImage;
}
