/*
 * Shows or hides this slot's image and text according to PlayerStats.instance.artifact at
 * slotNumber, refreshed on Start or by Reset, and reports selection to MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtifactSlot : MonoBehaviour {
    public byte slotNumber;
    public GameObject img;
    public GameObject txt;
    
    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        if (PlayerStats.instance.artifact[slotNumber])
        {
            img.SetActive(true);
            txt.SetActive(true);
        }
        else
        {
            img.SetActive(false);
            txt.SetActive(false);
        }
    }

    public void Select()
    {
        MenuManager.instance.ArtifactSelect(slotNumber);
    }
}
