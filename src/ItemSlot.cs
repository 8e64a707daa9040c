/*
 * Holds one inventory or shop entry and passes clicks on it to the menu or the shop. Numeric
 * properties never store values raw: setters keep what PlayerStats.SetDataKey returns, and getters
 * pass the stored field through PlayerStats.GetDataKey. Reads and writes must therefore go through
 * the properties, and PlayerStats.instance must exist first. Text and image properties store their
 * values as given, except that setting Name also rebuilds Tooltip.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    Sprite inv_ItemImage;
    bool isUse;

	int slotNumber = 9006, itemNumber = 9006;

    bool canUse = true;
    int count = 9006;
    int upgrade = 9006;
    int csValue = 9006, csMaxValue = 9006;
    int itemValue = 9006;
    int price = 9006;

    string name;
    string tooltip = "TooltipWeapon";
    string category;
    string type;


	public int Count 
	{
		get 
		{
			return PlayerStats.instance.GetDataKey (count);
		}

		set 
		{ 
			count = PlayerStats.instance.SetDataKey (value);
		}
	}

	public Sprite Image 
	{
		get 
		{
			return inv_ItemImage;
		}

		set 
		{ 
			inv_ItemImage = value; 
		}
	}
		

	public bool CanUse 
	{
		get 
		{
			return canUse;
		}

		set 
		{ 
			canUse = value; 
		}
	}

	public bool IsUse 
	{
		get 
		{
			return isUse;
		}

		set 
		{ 
			isUse = value; 
		}
	}

    public int Upgrade
    {
        get
        {
            return PlayerStats.instance.GetDataKey(upgrade);
        }
        set
        {
            upgrade = PlayerStats.instance.SetDataKey(value);
        }
    }

    public int CsValue
    {
        get
        {
            return PlayerStats.instance.GetDataKey(csValue);
        }
        set
        {
            csValue = PlayerStats.instance.SetDataKey(value);
        }
    }

    public int CsMaxValue
    {
        get
        {
            return PlayerStats.instance.GetDataKey(csMaxValue);
        }
        set
        {
            csMaxValue = PlayerStats.instance.SetDataKey(value);
        }
    }

    public int ItemValue
    {
        get
        {
            return PlayerStats.instance.GetDataKey(itemValue);
        }
        set
        {
            itemValue = PlayerStats.instance.SetDataKey(value);
        }
    }

	public int SlotNumber {

		get 
		{
            return PlayerStats.instance.GetDataKey(slotNumber);
		}

		set 
		{ 
            slotNumber = PlayerStats.instance.SetDataKey(value); 
		}
	}

	public int ItemNumber 
	{
		get 
		{
			return PlayerStats.instance.GetDataKey(itemNumber);
		}

		set 
		{ 
			itemNumber = PlayerStats.instance.SetDataKey (value); 
		}
	}

	public int Price 
	{
		get 
		{
			return PlayerStats.instance.GetDataKey (price);
		}

		set 
		{ 
			price = PlayerStats.instance.SetDataKey (value);
		}
	}

	public string Name
    {
		get 
		{
			return name;
		}

		set 
		{
			name = value;
			// Example: setting Name to "Sword" makes Tooltip "ToolTip_Sword"; until Name is set,
			// Tooltip keeps its starting value "TooltipWeapon".
			tooltip = "ToolTip_" + name;
		}
    }

	/// <summary>
	/// Read-only; it changes only through the Name setter.
	/// </summary>
	public string Tooltip 
	{
		get 
		{
			return tooltip;
		}
	}

	public string Category
    {
		get 
		{
			return category;
		}

		set 
		{ 
			category = value; 
		}
	}

	public string Type 
	{
		get
   		{
			return type;
		}

		set 
		{ 
			type = value; 
		}
	}

	public void Selected () {
        SoundManager.instance.ButSound("Click");

		// The slot's GameObject name must be its number, such as "3"; any non-numeric name makes
		// Convert.ToInt32 throw a FormatException.
		int click_Slot = Convert.ToInt32(gameObject.name);

		// The menu is checked first, so when both the menu and shop flags are set the click goes
		// only to MenuManager; with neither set, only the click sound plays.
		if (GameManager.instance.isMenu) {
			MenuManager.instance.SelectedItem (click_Slot);
		}
		else if (GameManager.instance.isShop) {
			ShopManager.instance.SelectedItem (click_Slot);
		}
	}
}
