/*
 * A quick-select button for one magic: Ready shows the player's count or hides the button if that
 * magic isn't owned, and OnClick selects it, closes the quick list and refreshes the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicQuickBut : MonoBehaviour {

    public int magicNumber;
    public int magicCount;

    public Text textMagicCount;
    
    public void Ready()
    {
        if (PlayerStats.instance.magic_have[magicNumber])
        {
            magicCount = PlayerStats.instance.Magic_Count(magicNumber);
            textMagicCount.text = "" + magicCount;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        SoundManager.instance.ButSound("Click");
        PlayerStats.instance.Magic_Select = magicNumber;
        UIManager.instance.Off_MagicQuickList();
        UIManager.instance.UISetup();
    }
}
