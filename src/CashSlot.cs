/*
 * On select, plays a click sound and passes this object's name to MenuManager before
 * SelectedCashMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashSlot : MonoBehaviour
{
    string slotName;
    public void Select()
    {
        SoundManager.instance.ButSound("Click");
        MenuManager.instance.cashSlotNumber = gameObject.name;
        MenuManager.instance.SelectedCashMenu();
    }
}
