/*
 * Shield slot whose public fields are separate from ItemSlot's properties, so setting name leaves
 * Name and Tooltip unchanged.
 */
using UnityEngine;

public class ShieldSlot : ItemSlot
{
	public const string category = "Shield";
	public string name;
	public string type;
	public bool use;
	public byte upgrade;
	public int shieldValue;
	public int shieldMaxValue;

	int def;

	public string tooltip;
	public Sprite inventoryItemImage;
}
