/*
 * Holds the item catalogue as string tables with one row per item, plus the sprite and prefab
 * arrays that go with them, and builds a new ItemSlot from a category tag and an item name.
 * SetItemSlot maps the name to a row index. A builder for each category then parses that row with
 * Convert.ToInt32 and takes the inventory sprite whose index is the row's number column. SetImage
 * searches the tables by name for the sprite alone, and GetItemTag maps a name back to its tag.
 * Rows, sprite arrays and the name cases in both switches are matched by position and exact
 * spelling, so adding an item means updating all of them together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDatabase : MonoBehaviour
{
    //make Instance
    public static ItemDatabase instance = null;

    //Weaponimage
    public Sprite[] weaponFirstImage;
    /// <summary>
    /// ItemManager indexes this and weaponFirstImage by the equipped weapon's ItemNumber, so
    /// element k must belong to weaponsInfo row k. Both arrays need at least 11 entries to cover
    /// rows 0 to 10.
    /// </summary>
    public Sprite[] weaponSecondImage;
    //shield
    public Sprite[] shieldImage;
    /// <summary>
    /// The inventory sprite arrays are indexed by the parsed number column of their table, in the
    /// builders and in SetImage. Each needs one entry per row, in row order: 11 for weapons, 12 for
    /// armor (next line) and 11 for shields.
    /// </summary>
    public Sprite[] inventoryWeaponsImage;
    public Sprite[] inventoryArmorImage;
    public Sprite[] inventoryShieldImage;

    /// <summary>
    /// Needs one entry per suppliesItemInfo row, 12 in all, in row order.
    /// </summary>
    public Sprite[] inventorySuppliesImage;
    public Sprite[] inventoryArtifactImage;

    /// <summary>
    /// Indexed by eventItemInfo's number column; SetItemSlot and SetImage reach only rows 0 to 4.
    /// </summary>
    public Sprite[] inventoryEventImage;

    public GameObject[] fieldItemObject;

    //image
    public GameObject[] magicObject;
    /// <summary>
    /// Prefab that ItemManager spawns at the player's position when a TownReturnScroll is used.
    /// </summary>
    public GameObject townPortalEffect;

    /// <summary>
    /// Column 0 must equal the row index, because the builders pick rows by i and sprites by the
    /// parsed column 0. Every numeric column must parse as an int, or Convert.ToInt32 throws
    /// FormatException. Column 4 goes to CsMaxValue only; nothing here sets a weapon's CsValue.
    /// </summary>
    public string[,] weaponsInfo =
    {
        //Number, name, type, itemValue, CsMaxValue,  price
        {"0","Training"     ,"Shortsword","2","100","50"},
        {"1","Short"        ,"Shortsword"  ,"3","100","100"},
        {"2","Gradius"      ,"Shortsword"  ,"5","100","500"},
        {"3","Broad"        ,"Longsword"    ,"8","180","3000"},
        {"4","Bastard"      ,"Longsword"    ,"12","180","12000"},
        {"5","Celtic"       ,"Longsword"    ,"17","180","56000"},
        {"6","Flamberg"     ,"Greatsword"   ,"23","255","180000"},
        {"7","DragonSlayer" ,"Greatsword"   ,"30","255","240000"},
        {"8","AaronKnight"  ,"Legendsword"  ,"38","350","480000"},
        {"9","CarlLatin"    ,"Legendsword"  ,"48","450","1500000"},
        {"10","Khaledbulheu"    ,"Legendsword"  ,"60","500","3200000"},
    };
    /// <summary>
    /// Has only five columns and no CsMaxValue, so SetArmorData reads the price from column 4
    /// rather than 5. The Type column is what ItemManager passes to PlayerManager.Changearmor on
    /// equip.
    /// </summary>
    public string[,] armorInfo =
    {
        //Number, name, type, itemValue, price
        {"0","Qwerty"        ,"Leather"    ,"1","200"},
        {"1","Leather"       ,"Leather"    ,"2","600"},
        {"2","BoiledLeather" ,"Leather"    ,"3","1000"},
        {"3","Banded"        ,"ChainArmor" ,"5","4000"},
        {"4","Scales"        ,"ChainArmor" ,"7","8000"},
        {"5","Ring"          ,"ChainArmor" ,"8","18000"},
        {"6","LightPlate"    ,"PlateArmor" ,"10","40000"},
        {"7","GothicPlate"   ,"PlateArmor" ,"14","90000"},
        {"8","FullPlate"     ,"PlateArmor" ,"9","180000"},
        {"9","Diomedes"      ,"LegendArmor","10","320000"},
        {"10","Bitege"      ,"LegendArmor","11","680000"},
        {"11","Pin"          ,"LegendArmor","12","1400000"}
    };

    /// <summary>
    /// Column 4 fills both CsValue and CsMaxValue, so a new shield starts at its maximum; Kite, for
    /// example, starts at 140 of 140.
    /// </summary>
    public string[,] shieldInfo =
    {
        //Number, name, ItemType, itemValue, CSValue, Price
        {"0","Wood"  ,"RoundShield"  ,"1","25","100"},
        {"1","Arspiece"     ,"RoundShield"   ,"1","40","600"},
        {"2","hoplon"       ,"RoundShield"   ,"1","60","1400"},
        {"3","Heater"       ,"SquaresShield" ,"2","100","3500"},
        {"4","Kite"         ,"SquaresShield" ,"2","140","7800"},
        {"5","Tower"        ,"SquaresShield" ,"2","180","20000"},
        {"6","Night"        ,"LargeShield"   ,"3","240","60000"},
        {"7","Scutum"       ,"LargeShield"   ,"3","300","180000"},
        {"8","Ahyiahseu"    ,"LegendShield"  ,"4","500","400000"},
        {"9","Pridwen"       ,"LegendShield"  ,"4","800","1000000"},
        {"10","Aegis"       ,"LegendShield"  ,"5","1000","2000000"},
    };

    /// <summary>
    /// Each row has only a number and a name, with no type, value or price column like the other
    /// tables.
    /// </summary>
    public string[,] artifactsInfo =
    {

        {"0", "Hildegeulim" },
        {"1", "Beulising" },
        {"2", "Laulin"},
        {"3", "Geulleipeunileu"},
        {"4", "Haeju"},
        {"5","Deulaupeunileu"},
        {"6", "Andeubali"},
        {"7", "Yaleungeuleipeuleu"},
        {"8","Megingiyoleudeu"},
    };

    /// <summary>
    /// ItemValue is the amount ItemManager.ApplyItemOptions applies: to Health for Powder and the
    /// red potions, to Magic for the blue ones, and to CsValue for the two holy waters. The Elixir,
    /// SagesPotion and TownReturnScroll branches do not read it.
    /// </summary>
    public string[,] suppliesItemInfo =
    {
        //Number, name, ItemType, itemValue, Price
        {"0","Powder","Potion"    ,"25","50"},
        {"1","RedPotion","Potion" ,"50","100"},
        {"2","BigRedPotion","Potion","100","200"},
        {"3","Largeredpotions","Potion","200","300"},
        {"4","BluePotion","Potion"  , "5","150"},
        {"5","BigBluePotion","Potion" ,"10","300"},
        {"6","Largebluepotion","Potion","20","600"},
        {"7","TownReturnScroll","Scroll"    ,"0","50"},
        {"8","HolywaterSilver","Potion"    ,"100","100"},
        {"9","HolywaterIron","Potion"    ,"100","100"},
        {"10","Elixir","Potion"    ,"1","1000000"},
        {"11","SagesPotion","Potion"    ,"1","30000"},
    };

    /// <summary>
    /// Three columns, with no value or price. Row 5, Crystal, has no case in SetItemSlot or
    /// GetItemTag; ItemManager.SetItem handles that name before any lookup.
    /// </summary>
    public string[,] eventItemInfo =
    {
        {"0","RedKey"      ,"Key"},
        {"1","BlueKey"     ,"Key"},
        {"2","YellowKey"   ,"Key"},
        {"3","Mithril"     ,"Material"},
        {"4","Orichalcum"  ,"Material"},
        {"5","Crystal"     ,"Etc"},
    };

    // Use this for initialization
    void Awake()
    {
        // The first instance to wake claims the static field. Any later ItemDatabase shows a
        // message and destroys its own GameObject, so instance keeps pointing at the first one.
        // The duplicate branch needs UIManager.instance to be set already.
        if (instance == null)
        {
            instance = this;
        } else if (instance != this)
        {
            UIManager.instance.ShowMsg("Make a Same Instans");
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// The tag picks the table and the name picks the row, both by exact, case-sensitive match.
    /// Example: ("Shield", "Kite") calls SetShieldData(4), which gives ItemValue 2, CsValue and
    /// CsMaxValue 140 and Price 3500. An unknown tag, an unknown name, "Crystal", or a name under
    /// the wrong tag such as ("Weapon", "Ring") leaves the blank slot from the next line. That slot
    /// is still returned, with Count 1 and the given tag as Category.
    /// </summary>
    public ItemSlot SetItemSlot(string _tag, string _name)
    {
        // Fallback result when no case matches; otherwise a builder's new object replaces it.
        ItemSlot createdItem = new ItemSlot();
        switch(_tag)
        {
            case "Weapon":
                switch(_name)
                {
                    case "Training":
                        createdItem = SetWeaponData(0);
                        break;
                    case "Short":
                        createdItem = SetWeaponData(1);
                        break;
                    case "Gradius":
                        createdItem = SetWeaponData(2);
                        break;
                    case "Broad":
                        createdItem = SetWeaponData(3);
                        break;
                    case "Bastard":
                        createdItem = SetWeaponData(4);
                        break;
                    case "Celtic":
                        createdItem = SetWeaponData(5);
                        break;
                    case "Flamberg":
                        createdItem = SetWeaponData(6);
                        break;
                    case "DragonSlayer":
                        createdItem = SetWeaponData(7);
                        break;
                    case "AaronKnight":
                        createdItem = SetWeaponData(8);
                        break;
                    case "CarlLatin":
                        createdItem = SetWeaponData(9);
                        break;
                    case "Khaledbulheu":
                        createdItem = SetWeaponData(10);
                        break;
                }
                break;
            case "Armor":
                switch(_name)
                {
                    case "Qwerty":
                        createdItem = SetArmorData(0);
                        break;
                    case "Leather":
                        createdItem = SetArmorData(1);
                        break;
                    case "BoiledLeather":
                        createdItem = SetArmorData(2);
                        break;
                    case "Banded":
                        createdItem = SetArmorData(3);
                        break;
                    case "Scales":
                        createdItem = SetArmorData(4);
                        break;
                    case "Ring":
                        createdItem = SetArmorData(5);
                        break;
                    case "LightPlate":
                        createdItem = SetArmorData(6);
                        break;
                    case "GothicPlate":
                        createdItem = SetArmorData(7);
                        break;
                    case "FullPlate":
                        createdItem = SetArmorData(8);
                        break;
                    case "Diomedes":
                        createdItem = SetArmorData(9);
                        break;
                    case "Bitege":
                        createdItem = SetArmorData(10);
                        break;
                    case "Pin":
                        createdItem = SetArmorData(11);
                        break;
                }
                break;
            case "Shield":
                switch (_name)
                {
                    case "Wood":
                        createdItem = SetShieldData(0);
                        break;
                    case "Arspiece":
                        createdItem = SetShieldData(1);
                        break;
                    case "hoplon":
                        createdItem = SetShieldData(2);
                        break;
                    case "Heater":
                        createdItem = SetShieldData(3);
                        break;
                    case "Kite":
                        createdItem = SetShieldData(4);
                        break;
                    case "Tower":
                        createdItem = SetShieldData(5);
                        break;
                    case "Night":
                        createdItem = SetShieldData(6);
                        break;
                    case "Scutum":
                        createdItem = SetShieldData(7);
                        break;
                    case "Ahyiahseu":
                        createdItem = SetShieldData(8);
                        break;
                    case "Pridwen":
                        createdItem = SetShieldData(9);
                        break;
                    case "Aegis":
                        createdItem = SetShieldData(10);
                        break;
                }
                break;
            case "Supplies":
                switch (_name)
                {
                    case "Powder":
                        createdItem = SetSuppliesData(0);
                        break;
                    case "RedPotion":
                        createdItem = SetSuppliesData(1);
                        break;
                    case "BigRedPotion":
                        createdItem = SetSuppliesData(2);
                        break;
                    case "Largeredpotions":
                        createdItem = SetSuppliesData(3);
                        break;
                    case "BluePotion":
                        createdItem = SetSuppliesData(4);
                        break;
                    case "BigBluePotion":
                        createdItem = SetSuppliesData(5);
                        break;
                    case "Largebluepotion":
                        createdItem = SetSuppliesData(6);
                        break;
                    case "TownReturnScroll":
                        createdItem = SetSuppliesData(7);
                        break;
                    case "HolywaterSilver":
                        createdItem = SetSuppliesData(8);
                        break;
                    case "HolywaterIron":
                        createdItem = SetSuppliesData(9);
                        break;
                    case "Elixir":
                        createdItem = SetSuppliesData(10);
                        break;
                    case "SagesPotion":
                        createdItem = SetSuppliesData(11);
                        break;
                }
                break;
            case "Event":
                switch (_name)
                {
                    case "RedKey":
                        createdItem = SetEventItemData(0);
                        break;
                    case "BlueKey":
                        createdItem = SetEventItemData(1);
                        break;
                    case "YellowKey":
                        createdItem = SetEventItemData(2);
                        break;
                    case "Mithril":
                        createdItem = SetEventItemData(3);
                        break;
                    case "Orichalcum":
                        createdItem = SetEventItemData(4);
                        break;
                }
                break;
        }

        // The builders set neither Count nor Category, so both are filled here for every result;
        // each call stands for one picked-up item.
        createdItem.Count = 1;
        // Category comes from the caller's tag, not from the table, so ItemManager's stacking and
        // sorting follow whatever tag was passed.
        createdItem.Category = _tag;

        return createdItem;
    }

    /// <summary>
    /// Column 0 is parsed twice, once as the sprite index and once as ItemNumber. Example: i = 7
    /// gives DragonSlayer, type Greatsword, with ItemValue 30, CsMaxValue 255 and Price 240000.
    /// CsValue and CanUse keep ItemSlot's defaults. An i outside 0 to 10 throws
    /// IndexOutOfRangeException on the table.
    /// </summary>
    private ItemSlot SetWeaponData(int i)
    {
        return new ItemSlot()
        {
            Image = inventoryWeaponsImage[System.Convert.ToInt32(weaponsInfo[i, 0])],
            ItemNumber = System.Convert.ToInt32(weaponsInfo[i, 0]),
            Name = weaponsInfo[i, 1],
            Type = weaponsInfo[i, 2],
            ItemValue = System.Convert.ToInt32(weaponsInfo[i, 3]),
            CsMaxValue = System.Convert.ToInt32(weaponsInfo[i, 4]),
            Price = System.Convert.ToInt32(weaponsInfo[i, 5])
        };
    }

    /// <summary>
    /// Same pattern as the weapon builder, written as separate assignments, and with no CsMaxValue.
    /// Example: i = 8 gives FullPlate, type PlateArmor, ItemValue 9 and Price 180000.
    /// </summary>
    private ItemSlot SetArmorData(int i)
    {
        ItemSlot itemSlot = new ItemSlot();

        itemSlot.Image = inventoryArmorImage[System.Convert.ToInt32(armorInfo[i, 0])];
        itemSlot.ItemNumber = System.Convert.ToInt32(armorInfo[i, 0]);
        itemSlot.Name = armorInfo[i, 1];
        itemSlot.Type = armorInfo[i, 2];
        itemSlot.ItemValue = System.Convert.ToInt32(armorInfo[i, 3]);
        itemSlot.Price = System.Convert.ToInt32(armorInfo[i, 4]);

        return itemSlot;
    }

    /// <summary>
    /// Example: i = 10 gives Aegis, type LegendShield, ItemValue 5, CsValue 1000 of CsMaxValue 1000
    /// and Price 2000000.
    /// </summary>
    private ItemSlot SetShieldData(int i)
    {
        return new ItemSlot()
        {
            Image = inventoryShieldImage[System.Convert.ToInt32(shieldInfo[i, 0])],
            ItemNumber = System.Convert.ToInt32(shieldInfo[i, 0]),
            Name = shieldInfo[i, 1],
            Type = shieldInfo[i, 2],
            ItemValue = System.Convert.ToInt32(shieldInfo[i, 3]),
            CsValue = System.Convert.ToInt32(shieldInfo[i, 4]),
            CsMaxValue = System.Convert.ToInt32(shieldInfo[i, 4]),
            Price = System.Convert.ToInt32(shieldInfo[i, 5])
        };
    }

    /// <summary>
    /// Example: i = 1 gives RedPotion with ItemValue 50 and Price 100; ApplyItemOptions later adds
    /// that 50 to Health.
    /// </summary>
    private ItemSlot SetSuppliesData(int i)
    {
        return new ItemSlot() {
            Image = inventorySuppliesImage[System.Convert.ToInt32(suppliesItemInfo[i, 0])],
            ItemNumber = System.Convert.ToInt32(suppliesItemInfo[i, 0]),
            Name = suppliesItemInfo[i, 1],
            Type = suppliesItemInfo[i, 2],
            ItemValue = System.Convert.ToInt32(suppliesItemInfo[i, 3]),
            Price = System.Convert.ToInt32(suppliesItemInfo[i, 4])
        };
    }

    /// <summary>
    /// CanUse is set to false explicitly, and ItemValue and Price are left unset because the table
    /// has neither column.
    /// </summary>
    private ItemSlot SetEventItemData(int i)
    {
        return new ItemSlot() {
            Image = inventoryEventImage[System.Convert.ToInt32(eventItemInfo[i, 0])],
            ItemNumber = System.Convert.ToInt32(eventItemInfo[i, 0]),
            Name = eventItemInfo[i, 1],
            Type = eventItemInfo[i, 2],
            CanUse = false
        };
    }
    
    /// <summary>
    /// Scans the name column of each table in a fixed order: weapons, armor, shields, supplies,
    /// events. It returns the first match's inventory sprite, or null if nothing matches. Matching
    /// uses names only, so "Leather" finds armor row 1 even though "Leather" is also a Type value.
    /// If a name ever appeared in two tables, the earlier table would win.
    /// </summary>
    public Sprite SetImage(string itemName)
    {
        for(int i = 0; i < weaponsInfo.GetLength(0);i++)
        {
            if(weaponsInfo[i,1] == itemName)
            {
                return inventoryWeaponsImage[System.Convert.ToInt32(weaponsInfo[i, 0])];
            }
        }
        for (int i = 0; i < armorInfo.GetLength(0); i++)
        {
            if (armorInfo[i, 1] == itemName)
            {
                return inventoryArmorImage[System.Convert.ToInt32(armorInfo[i, 0])];
            }
        }

        for (int i = 0; i < shieldInfo.GetLength(0); i++)
        {
            if (shieldInfo[i, 1] == itemName)
            {
                return inventoryShieldImage[System.Convert.ToInt32(shieldInfo[i, 0])];
            }
        }

        for (int i = 0; i < suppliesItemInfo.GetLength(0); i++)
        {
            if (suppliesItemInfo[i, 1] == itemName)
            {
                return inventorySuppliesImage[System.Convert.ToInt32(suppliesItemInfo[i, 0])];
            }
        }

        // The fixed bound of 5 scans rows 0 to 4 only, so "Crystal" at row 5 falls through to
        // null, as do artifact names.
        for (int i = 0; i < 5; i++)
        {
            if (eventItemInfo[i, 1] == itemName)
            {
                return inventoryEventImage[System.Convert.ToInt32(eventItemInfo[i, 0])];
            }
        }
        return null;
    }

    /// <summary>
    /// Reverse lookup from a name to the tag SetItemSlot expects; for example, GetItemTag("Aegis")
    /// returns "Shield". Its case lists repeat SetItemSlot's and must be kept in step with them.
    /// Crystal, artifact names and any other spelling return null, and matching is case-sensitive,
    /// so "Hoplon" does not match "hoplon".
    /// </summary>
    public string GetItemTag(string itemName)
    {
        switch (itemName)
        {
            case "Training":
            case "Short":
            case "Gradius":
            case "Broad":
            case "Bastard":
            case "Celtic":
            case "Flamberg":
            case "DragonSlayer":
            case "AaronKnight":
            case "CarlLatin":
            case "Khaledbulheu":
                return "Weapon";
            case "Qwerty":
            case "Leather":
            case "BoiledLeather":
            case "Banded":
            case "Scales":
            case "Ring":
            case "LightPlate":
            case "GothicPlate":
            case "FullPlate":
            case "Diomedes":
            case "Bitege":
            case "Pin":
                return "Armor";
            case "Wood":
            case "Arspiece":
            case "hoplon":
            case "Heater":
            case "Kite":
            case "Tower":
            case "Night":
            case "Scutum":
            case "Ahyiahseu":
            case "Pridwen":
            case "Aegis":
                return "Shield";
            case "Powder":
            case "RedPotion":
            case "BigRedPotion":
            case "Largeredpotions":
            case "BluePotion":
            case "BigBluePotion":
            case "Largebluepotion":
            case "TownReturnScroll":
            case "HolywaterSilver":
            case "HolywaterIron":
            case "Elixir":
            case "SagesPotion":
                return "Supplies";
            case "RedKey":
            case "BlueKey":
            case "YellowKey":
            case "Mithril":
            case "Orichalcum":
                return "Event";
        }
        return null;
    }
}
