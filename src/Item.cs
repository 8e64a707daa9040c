/*
 * Holds an item's sprite, name, type, count, upgrade and tooltip fields on top of ItemDatabase;
 * the constructor's switch has only a default branch, which returns at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item : ItemDatabase
{
    #region Item field classes
    public Sprite img;
    public string name;
    public string type;
    public bool multi;
    public int count;
    public bool use;
    public byte upgrade;
    public string tooltip;
    #endregion
    public Item(string itemName)
    {
        switch (itemName)
        {
            default:
                return;
        }
    }

    static Dictionary<string, int> mj;
}
