/*
 * Runs the player's inventory, held as the ItemSlot array PlayerStats.instance.itemStorage:
 * pickups, stacking, ordering, and using or equipping items. SetItem gets a new slot from
 * ItemDatabase, stacks Supplies and Event items onto an entry with the same name or appends
 * anything else by growing the array by one, then calls ItemSorting. ItemSorting rebuilds the
 * array without empty entries, grouped by category, renumbers SlotNumber and refreshes the quick
 * slot count. ApplyItemOptions equips, unequips or consumes the item at a slot index, then sorts
 * again and refreshes the menu. WeaponSetup, SheildSetup and the TakeOff methods set or clear the
 * equipment visuals on PlayerManager.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public static ItemManager instance = null;
    private GameObject inventoryContant;

    /// <summary>
    /// Cached PlayerStats. SetItem, ItemSorting and ApplyItemOptions fetch it again on entry, but
    /// WeaponSetup and SheildSetup read it as is, so Start must have run before they are called.
    /// </summary>
    private PlayerStats ps;
    /// <summary>
    /// When true, the next ApplyItemOptions call skips rebuilding the inventory menu once and
    /// resets the flag to false, so a caller sets it just before that call.
    /// </summary>
    public bool fromQuickSlot = false;

    /// <summary>
    /// Same first-wins singleton rule as ItemDatabase: later copies log a message and destroy their
    /// own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        ps = PlayerStats.instance;
    }

    //If pick up item execute this function
    public void SetItem(string tag, string _name)
    {
        Debug.Log("GetItem : " + _name);

        // Fetched again so a pickup works even if it happens before Start has cached the value.
        ps = PlayerStats.instance;
        // Crystal only sets a flag on PlayerStats and never enters storage; ItemDatabase has no
        // builder case for it either.
        if (_name == "Crystal")
        {
            PlayerStats.instance.Crystal = true;
            return;
        }
        // An unknown tag or name still yields a blank slot with Count 1 and Category set to the
        // tag, and that slot is appended below.
        ItemSlot createdItem = ItemDatabase.instance.SetItemSlot(tag, _name);  // get item info

        //category was Supplies or  Event, we should sum duplicated items.
        if (createdItem.Category == "Supplies"
        || createdItem.Category == "Event")
        {
            // The first stored entry with the same Name gets its Count raised and the new slot is
            // discarded; a second RedPotion, for example, turns Count 1 into 2. Weapons, armor and
            // shields skip this step and always take their own entry, so two Short swords fill two
            // slots.
            for (int i = 0; i < ps.itemStorage.Length; i++)
            {
                if (createdItem.Name == ps.itemStorage[i].Name)
                {
                    // ItemSorting still runs after stacking so the quick slot count shows the new
                    // total; the return skips the append below.
                    ps.itemStorage[i].Count++;
                    ItemSorting();
                    return;
                }
            }
        }

        // Needs itemStorage to be non-null; an empty array is fine. The array is replaced by a
        // copy one element longer, with old entries in their old order and the new slot last; for
        // example, 3 entries become 4 with the new item at index 3.
        int arraySize = ps.itemStorage.Length + 1;
        ItemSlot[] tempItemStore = new ItemSlot[arraySize];

        if (ps.itemStorage.Length != 0)           // if first time array pass
        {
            for (int i = 0; i < ps.itemStorage.Length; i++)
            {
            tempItemStore[i] = ps.itemStorage[i];
            }
        }
        tempItemStore[tempItemStore.Length - 1] = createdItem;
        ps.itemStorage = tempItemStore;

        // new add item sorting
        ItemSorting();
    }

    // execute inventory sorting
    // 1. count 0 delete
    // 2. category sorting
    public void ItemSorting()
    {
        // Rebuilds storage in two passes: first count how many entries drop out, then copy the
        // survivors category by category. Every element must be non-null, since each entry's Count
        // and Category are read.
        ps = PlayerStats.instance;
        int arraySize = ps.itemStorage.Length;
        int count = 0;

        for (int i = 0; i < ps.itemStorage.Length; i++)
        {
            if (ps.itemStorage[i].Count <= 0)
            {
                count++;
            }
        }

        // Example: 6 entries of which two have Count 0 give a new array of 4.
        arraySize = arraySize - count;

        ItemSlot[] tempItemStore = new ItemSlot[arraySize];
        int tempNum = 0;

        // Five scans in a fixed order produce the grouping Weapon, Armor, Shield, Supplies, Event.
        // Within a category, entries keep their previous relative order, so a newly appended sword
        // lands after older swords but before all armor.
        for (int i = 0; i < ps.itemStorage.Length; i++)  // Category Weapon only count 0 is not
        {
            if (ps.itemStorage[i].Category == "Weapon" && ps.itemStorage[i].Count > 0)
            {
                tempItemStore[tempNum] = ps.itemStorage[i];
                tempNum++;
            }
        }

        for (int i = 0; i < ps.itemStorage.Length; i++)  // Category Armor only count 0 is not
        {
            if (ps.itemStorage[i].Category == "Armor" && ps.itemStorage[i].Count > 0)
            {
                tempItemStore[tempNum] = ps.itemStorage[i];
                tempNum++;
            }
        }

        for (int i = 0; i < ps.itemStorage.Length; i++)  // Category shield only count 0 is not
        {
            if (ps.itemStorage[i].Category == "Shield" && ps.itemStorage[i].Count > 0)
            {
                tempItemStore[tempNum] = ps.itemStorage[i];
                tempNum++;
            }
        }

        for (int i = 0; i < ps.itemStorage.Length; i++)  // Category Supplies only count 0 is not
        {
            if (ps.itemStorage[i].Category == "Supplies" && ps.itemStorage[i].Count > 0)
            {
                tempItemStore[tempNum] = ps.itemStorage[i];
                tempNum++;
            }
        }

        for (int i = 0; i < ps.itemStorage.Length; i++)  // Category Event only count 0 is not
        {
            if (ps.itemStorage[i].Category == "Event" && ps.itemStorage[i].Count > 0)
            {
                tempItemStore[tempNum] = ps.itemStorage[i];
                tempNum++;
            }
        }

        // Only the array is new; the ItemSlot objects are reused, so references held elsewhere,
        // such as ps.weapon, still point at the same objects.
        ps.itemStorage = tempItemStore;

        // reset Slotnumber

        for (int i = 0; i < ps.itemStorage.Length; i++)
        {
            // SlotNumber becomes the new index so it matches the slotNumber that ApplyItemOptions
            // takes. Any index saved before sorting may now name a different item.
            ps.itemStorage[i].SlotNumber = i;
        }

        //update quick slot count (0 when its stack was used up and dropped above)
        UIManager.instance.QuickSlotCountSlot(0);
        // The quick slot selection is matched by Name. If several entries match, each match calls
        // QuickSlotCountSlot in turn, and the last one's Count is what remains.
        for(int i = 0; i < ps.itemStorage.Length;i++)
        {
            if(ps.itemStorage[i].Name == UIManager.instance.quick_SelectNeme)
            {
                UIManager.instance.QuickSlotCountSlot(ps.itemStorage[i].Count); // Change quick slot
            }
        }
    }

    public void ApplyItemOptions(int slotNumber)
    {
        // slotNumber indexes itemStorage as left by the latest ItemSorting. Every path that gets
        // past the checks below sorts again, so indices can shift after each call.
        ps = PlayerStats.instance;

        // An index past the end, such as 5 with 5 items, resets the big preview image and changes
        // nothing else.
        if(slotNumber >= ps.itemStorage.Length) // prevent empty slot
        {
            MenuManager.instance.ResetInvBigImage();
            return;
        }

        ItemSlot item = ps.itemStorage[slotNumber];

        // A used-up entry returns here before any sound, sort or menu refresh.
        if (0 >= item.Count)  // Prevent use count 0
        {
            return;
        }

        switch (item.Category)
        {
            case "Weapon":
                // Toggle rule: every equipped weapon is cleared. If the cleared one is the clicked
                // slot, the click means unequip: sort, refresh, play the sound, clear the visuals
                // and return. Otherwise the loop finishes and the clicked weapon is equipped
                // below.
                for (int i = 0; i < ps.itemStorage.Length; i++)  // if slotNumber was using just only return
                {
                    if (ps.itemStorage[i].Category == "Weapon" && ps.itemStorage[i].IsUse == true)
                    {
                        ps.itemStorage[i].IsUse = false;
                        if(i == slotNumber)
                        {
                            ItemSorting();
                            MenuManager.instance.InitInventory();
                            SoundManager.instance.ButSound("Equip");
                            TakeOff_Weapon();
                            return;
                        }
                    }
                }
                // if slot number was not use and other not this code can be run
                SoundManager.instance.ButSound("Equip");
                // Reached only when the clicked weapon was not already equipped, so after this
                // exactly one weapon has IsUse set.
                ps.itemStorage[slotNumber].IsUse = true;
                // ItemSlot is a class, so ps.weapon and the storage entry are the same object;
                // later changes such as holy water raising ps.weapon.CsValue show up in storage
                // too.
                ps.weapon = ps.itemStorage[slotNumber];

                // ItemNumber indexes both weapon sprite arrays, and the five renderers share those
                // two sprites.
                PlayerManager.instance.weaponImage1.sprite = ItemDatabase.instance.weaponFirstImage[ps.weapon.ItemNumber];
                PlayerManager.instance.weaponImage2.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];
                PlayerManager.instance.weaponImage1_Down.sprite = ItemDatabase.instance.weaponFirstImage[ps.weapon.ItemNumber];
                PlayerManager.instance.weaponImage2_Down.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];
                PlayerManager.instance.weaponImage2_Top.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];

                // Maps the table's Type to reach 0 to 3; a Type outside these four leaves the
                // previous reach in place.
                switch (ps.weapon.Type)
                {
                    case "Shortsword":
                        PlayerManager.instance.weaponReachType = 0;
                        break;
                    case "Longsword":
                        PlayerManager.instance.weaponReachType = 1;
                        break;
                    case "Greatsword":
                        PlayerManager.instance.weaponReachType = 2;
                        break;
                    case "Legendsword":
                        PlayerManager.instance.weaponReachType = 3;
                        break;
                }
                break;
            case "Armor":
                // Same toggle as weapons: clicking the worn armor takes it off, and clicking any
                // other armor clears the others and wears the clicked one.
                for (int i = 0; i < ps.itemStorage.Length; i++)  // if slotNumber was using just only return
                {
                    if (ps.itemStorage[i].Category == "Armor" && ps.itemStorage[i].IsUse == true)
                    {
                        ps.itemStorage[i].IsUse = false;
                        if (i == slotNumber)
                        {
                            ItemSorting();
                            MenuManager.instance.InitInventory();
                            SoundManager.instance.ButSound("Equip");
                            // Taking armor off passes "Leather", the value that equipping an armor
                            // of Type Leather would pass at the Changearmor call below.
                            PlayerManager.instance.Changearmor("Leather");
                            TakeOff_Armor();
                            return;
                        }
                    }
                }
                // if slot number was not use and other not this code can be run
                SoundManager.instance.ButSound("Equip");
                ps.itemStorage[slotNumber].IsUse = true;
                ps.armor = ps.itemStorage[slotNumber];
                // Changearmor receives the armor's Type, not its Name, so every armor of one type
                // gives the same call.
                PlayerManager.instance.Changearmor(ps.armor.Type);
                break;
            case "Shield":
                // Same toggle again for shields; unequipping goes through TakeOff_Shieldn.
                for (int i = 0; i < ps.itemStorage.Length; i++)  // if slotNumber was using just only return
                {
                    if (ps.itemStorage[i].Category == "Shield" && ps.itemStorage[i].IsUse == true)
                    {
                        ps.itemStorage[i].IsUse = false;
                        if (i == slotNumber)
                        {
                            ItemSorting();
                            MenuManager.instance.InitInventory();
                            SoundManager.instance.ButSound("Equip");
                            TakeOff_Shieldn();
                            return;
                        }
                    }
                }
                // if slot number was not use and other not this code can be run
                SoundManager.instance.ButSound("Equip");
                ps.itemStorage[slotNumber].IsUse = true;
                ps.shield = ps.itemStorage[slotNumber];
                // Indexed by ItemNumber, so ItemDatabase.shieldImage must follow shieldInfo's row
                // order.
                PlayerManager.instance.shieldImage.sprite = ItemDatabase.instance.shieldImage[ps.shield.ItemNumber];
                UIManager.instance.UISetup();
                break;

            case "Supplies":
                if(item == null)
                {
                    Debug.Log("slot is null : " + item.Count);
                }
                // Each branch lowers Count before applying its effect. An entry that reaches 0 is
                // removed by the ItemSorting call at the end, while the local item still holds the
                // object.
                switch (item.Name)
                {
                    case "Powder":
                    case "RedPotion":
                    case "BigRedPotion":
                    case "Largeredpotions":
                        Debug.Log("Health++");
                        item.Count--;
                        SoundManager.instance.ButSound("RedPotion");
                        // Adds the row's ItemValue, for example 50 for RedPotion or 200 for
                        // Largeredpotions; this method applies no cap.
                        ps.Health += item.ItemValue;
                        if(item == null)
                        {
                            Debug.Log("slot is null");
                        }
                        break;
                    case "BluePotion":
                    case "BigBluePotion":
                    case "Largebluepotion":
                        Debug.Log("Health++");
                        item.Count--;
                        SoundManager.instance.ButSound("BluePotion");
                        // Adds ItemValue to Magic, for example 10 for BigBluePotion.
                        ps.Magic += item.ItemValue;
                        break;
                    case "TownReturnScroll":
                        item.Count--;
                        // Needs a GameObject named "Player" in the scene; the menu is closed at
                        // the end of the method for this item.
                        Instantiate(ItemDatabase.instance.townPortalEffect, GameObject.Find("Player").transform.position, GameObject.Find("Player").transform.rotation);
                        break;
                    case "HolywaterSilver":
                        item.Count--;
                        // Needs ps.weapon to be set. Example: a Broad sword with CsMaxValue 180
                        // and CsValue 120 goes to 220, which is clamped back to 180.
                        ps.weapon.CsValue += item.ItemValue;
                        if(ps.weapon.CsValue > ps.weapon.CsMaxValue)
                        {
                            ps.weapon.CsValue = ps.weapon.CsMaxValue;
                        }
                        SoundManager.instance.SoundEffect("HolyWater");
                        break;
                    case "HolywaterIron":
                        item.Count--;
                        // Same clamp for the equipped shield, which must be set; Kite at 100 of
                        // 140 goes to 200 and is clamped to 140.
                        ps.shield.CsValue += item.ItemValue;
                        if (ps.shield.CsValue > ps.shield.CsMaxValue)
                        {
                            ps.shield.CsValue = ps.shield.CsMaxValue;
                        }
                        SoundManager.instance.SoundEffect("HolyWater");
                        break;
                    case "Elixir":
                        item.Count--;
                        // A permanent +1 to base ATK and DEF per Elixir; the table's ItemValue of
                        // 1 is not read here.
                        ps.Player_Base_ATK += 1;
                        ps.Player_Base_DEF += 1;
                        SoundManager.instance.ButSound("BluePotion");
                        break;
                    case "SagesPotion":
                        // In the village the potion is kept: the return comes before Count is
                        // lowered and before the sort and refresh at the end.
                        if(PlayerStats.instance.isVillage)
                        {
                            UIManager.instance.CloseMenu();
                            UIManager.instance.ShowMsg("CanNotUseSages");
                            return;
                        }
                        item.Count--;
                        Debug.Log("SagesPotion");
                        PlayerStats.instance.sages = true;
                        SoundManager.instance.ButSound("RedPotion");
                        break;
                }
                break;
            case "Event":
                // Event items have no effect, but the sort and menu refresh below still run and
                // Count stays the same.
                switch (item.Name)
                {
                    case "RedKey":
                        break;
                    case "BlueKey":
                        break;
                    case "YellowKey":
                        break;
                    case "Mithril":
                        break;
                    case "Orichalcum":
                        break;
                }
                break;
        }
        // Runs on every path that did not return early; it drops emptied stacks and updates the
        // quick slot count.
        ItemSorting();
        // A quick-slot use leaves the inventory menu as it is and clears the flag for the next
        // call.
        if(fromQuickSlot == false)
        {
            MenuManager.instance.InitInventory();
        }
        else
        {
            fromQuickSlot = false;
        }
      
        // item still refers to the used object even if its stack was just removed, so this check
        // works after the last scroll.
        if(item.Name == "TownReturnScroll")
        {
            UIManager.instance.CloseMenu();
        }
    }

    /// <summary>
    /// Reapplies the weapon sprites and reach from the current ps.weapon without touching IsUse or
    /// storage, following the same steps as the equip branch. ps.weapon must be set.
    /// </summary>
    public void WeaponSetup()
    {
        Debug.Log("ItemManager -> WeaponSetup의 무기 설정");
        PlayerManager.instance.weaponImage1.sprite = ItemDatabase.instance.weaponFirstImage[ps.weapon.ItemNumber];
        PlayerManager.instance.weaponImage2.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];
        PlayerManager.instance.weaponImage1_Down.sprite = ItemDatabase.instance.weaponFirstImage[ps.weapon.ItemNumber];
        PlayerManager.instance.weaponImage2_Down.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];
        PlayerManager.instance.weaponImage2_Top.sprite = ItemDatabase.instance.weaponSecondImage[ps.weapon.ItemNumber];
        Debug.Log("ItemManager -> WeaponSetup의 무기 이미지 설정 완료");
        // The same Type-to-reach mapping as the equip branch; a Type outside the four cases leaves
        // the previous reach.
        switch (ps.weapon.Type)
        {
            case "Shortsword":
                PlayerManager.instance.weaponReachType = 0;
                break;
            case "Longsword":
                PlayerManager.instance.weaponReachType = 1;
                break;
            case "Greatsword":
                PlayerManager.instance.weaponReachType = 2;
                break;
            case "Legendsword":
                PlayerManager.instance.weaponReachType = 3;
                break;
        }
        Debug.Log("ItemManager -> WeaponSetup의 리치 설정 완료");
    }

    /// <summary>
    /// Reapplies the shield sprite from ps.shield, sizes the shield gauge by its Type and refreshes
    /// the UI; ps.shield must be set.
    /// </summary>
    public void SheildSetup()
    {
        PlayerManager.instance.shieldImage.sprite = ItemDatabase.instance.shieldImage[ps.shield.ItemNumber];
        UIManager.instance.ShieldGaugeUISize(ps.shield.Type);
        UIManager.instance.UISetup();
    }
    /// <summary>
    /// Clears all five weapon sprites and sets reach back to 0, the Shortsword value. ps.weapon is
    /// not changed here.
    /// </summary>
    public void TakeOff_Weapon()
    {
        PlayerManager.instance.weaponImage1.sprite = null;
        PlayerManager.instance.weaponImage2.sprite = null;
        PlayerManager.instance.weaponImage1_Down.sprite = null;
        PlayerManager.instance.weaponImage2_Down.sprite = null;
        PlayerManager.instance.weaponImage2_Top.sprite = null;
        PlayerManager.instance.weaponReachType = 0;
    }
    /// <summary>
    /// Has no body; the armor unequip path already calls Changearmor before calling this.
    /// </summary>
    public void TakeOff_Armor()
    {
            
    }
    /// <summary>
    /// Clears only the shield sprite and refreshes the UI; ps.shield is left as it was.
    /// </summary>
    public void TakeOff_Shieldn()
    {
        PlayerManager.instance.shieldImage.sprite = null;
        UIManager.instance.UISetup();
    }
}
