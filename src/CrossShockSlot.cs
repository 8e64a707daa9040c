/*
 * Shows one app entry in the UI: Reset copies its name, description and icon into the linked UI
 * elements, and OnClick plays a click sound and passes appKey to csCrossShock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossShockSlot : MonoBehaviour
{
    public string appKey;
    public string name = string.Empty;
    public string introduce = string.Empty;
    public Sprite icon;

    public Image image_icon;
    public Text text_Name;
    public Text text_Introduce;

    public void OnClick()
    {
        SoundManager.instance.ButSound("Click");
        csCrossShock.instance.Get_Click(appKey);
    }

    public void Reset()
    {
        text_Name.text = name;
        text_Introduce.text = introduce;
        // This renames the Sprite object itself, not a copy of it.
        icon.name = "ICon_" + appKey;
        image_icon.sprite = icon;
    }
}
