/*
 * One quest board slot. When it is not done, Select copies its slot number, quest row and reward
 * text into the QuestManager, then asks it to show details.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSlot : MonoBehaviour {

	public QuestManager qm;
	public int slotNumber;
	public int quest_Number = -1;
	public bool isDone;

	public Text comInfo;
	public UILocalize quest_Name;
	public UILocalize quest_ComValue;
	public Image cross;

	public void Reset()
	{

	}

	public void Select()
	{
		if(isDone) return;
		
		SoundManager.instance.ButSound("Click");

		qm.select_slotNumber = slotNumber;
		qm.selectInfoDialog.typingSkip = false;

		qm.selectNumber = quest_Number;
		qm.comInfo = comInfo.text;
		qm.SelectBut();
	}
}
