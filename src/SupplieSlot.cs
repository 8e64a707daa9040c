/*
 * Supply slot whose public fields stay separate from ItemSlot's properties, so setting name does
 * not change Name.
 */
using UnityEngine;

public class SupplieSlot : ItemSlot
{
    public const string category = "Supplie";
    public string name;
    public string type;
    public bool use;
    public byte upgrade;
    public int coatingValue;
    public int coatingMaxValue;

    int atk;

    public string tooltip;
    public Sprite inventoryItemImage;
}
