/*
 * Drives a quick-list button for one item name. Reset looks the item up in
 * PlayerStats.instance.itemStorage and either shows its count or hides the button. OnClick passes
 * the icon, name and count to UIManager's quick slot when the count is positive, and closes the
 * list either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickListBut : MonoBehaviour {

    public Sprite icon;
    public int count;
    public Text countText;
    public string itemName = "Powder";
    

    public void Reset() {
        this.GetComponent<Image>().color = Color.red;
        foreach (ItemSlot slot in PlayerStats.instance.itemStorage) {
            // The first slot with a matching name wins.
            if(slot.Name == this.itemName) {
                this.count = slot.Count;
                this.GetComponent<Image>().color = Color.white;
                this.countText.text = "" + this.count;
                return;
            }
        }
        this.gameObject.SetActive(false);
        return;
    }
	
    public void OnClick() {
        if (this.count > 0) {            
            SoundManager.instance.ButSound("Click");
            UIManager.instance.Set_QuickSlot(icon, itemName, count);
            UIManager.instance.Off_QuickList();
        } else {
            SoundManager.instance.ButSound("NoUse");
            UIManager.instance.Off_QuickList();
        }
    }
}
