/*
 * Shows the loading image, then asks GameManager to send the player back to the village.
 */
using UnityEngine;

public class TownPortal : MonoBehaviour {

    public void GoToVillage()
    {
        UIManager.instance.ShowLoadingImage();
        GameManager.instance.GoBackToVillage();
    }
}
