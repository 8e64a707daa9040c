/*
 * Supplies slot; its name and tooltip fields are separate from ItemSlot's Name and Tooltip.
 */
using UnityEngine;

public class SuppliesSlot : ItemSlot 
{
	public const string category = "Supplies";
    public string name;
    public string type;
    public bool use;
    public byte value;

    public string tooltip;
    public Sprite inventoryItemImage;
}
