/*
 * Shows or hides one magic slot in the menu according to whether the player owns that magic, and
 * passes a click on an owned slot to MenuManager. The slot's GameObject name picks its magic
 * index, from 0 to 6, and the matching PlayerStats.instance.magic_have entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicSlot : MonoBehaviour
{
	public bool have;

	public GameObject img;
	public GameObject txt;

	public string tipKey;
	static Dictionary<string,int> mw;

	public int magicNumber = -1;

	void Start()
	{
		Reset ();
	}

	public void Reset()
	{
		// 이 게임 오브젝트의 이름을 출력

		Debug.Log (string.Empty + this.gameObject.name);


		// A name not listed here leaves magicNumber at -1 and have unchanged. have is only ever
		// set to true here, so a later Reset never hides a slot that is already shown.
		switch (this.gameObject.name) {
		case "Magic_Slot_Leviathan":
			Debug.Log ("true" + PlayerStats.instance.magic_have [0]);
			if (PlayerStats.instance.magic_have [0]) {
				have = true;
			}
			magicNumber = 0;
			break;
		case "Magic_Slot_Amaimon":
			if (PlayerStats.instance.magic_have [1]) {
				have = true;
			}
			magicNumber = 1;
			break;
		case "Magic_Slot_Jebulcutter":
			if (PlayerStats.instance.magic_have [2]) {
				have = true;
			}
			magicNumber = 2;
			break;
		case "Magic_Slot_Asyumo":
			if (PlayerStats.instance.magic_have [3]) {
				have = true;
			}
			magicNumber = 3;
			break;
		case "Magic_Slot_Keloid":
			if (PlayerStats.instance.magic_have [4]) {
				have = true;
			}
			magicNumber = 4;
			break;
        case "Magic_Slot_LightCore":
            if (PlayerStats.instance.magic_have[5]) {
                have = true;
            }
            magicNumber = 5;
            break;
        case "Magic_Slot_Soneillon":
            if (PlayerStats.instance.magic_have[6]) {
                have = true;
            }
            magicNumber = 6;
            break;
        }

		if (have) {
			img.SetActive (true);
			txt.SetActive (true);
		} else {
			img.SetActive (false);
			txt.SetActive (false);
		}
	}

	public void Select()
	{
        SoundManager.instance.ButSound("Click");
		// The click sound plays even for a slot the player does not own, which otherwise does
		// nothing.
		if (have) {
			Debug.Log ("Slot : " + magicNumber); //magic number 타입을 확인하기 위한 디버그
			MenuManager.instance.selectedMagic = magicNumber;
			MenuManager.instance.MagicSlotSelectMsg (tipKey);
		}
	}
}
