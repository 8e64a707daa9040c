/*
 * Runs the daily quest board on top of the inherited quest table. ShowBoard compares today's date
 * with the saved one; on a new day it clears done marks, and SlotShuffle draws eight distinct
 * rows, saves them and redraws. showQuest and doneQuest live in PlayerPrefs as '/'-joined text,
 * and ResetQuestSlot reloads them before filling each QuestSlot, so in-memory edits must be saved
 * first. A slot's Select sets selectNumber and select_slotNumber, SelectBut shows details, and
 * OnClick_SelectQuest or SetupNewQuest copy the chosen row into PlayerStats.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class QuestManager : QuestList {
	
	/// <summary>
	/// Row ids of the eight board slots, parallel to questSlot; in doneQuest a 1 marks a finished
	/// slot, and ShowBoard sets -1 on a new day.
	/// </summary>
	public string[] showQuest = new string[8];
	public int[] doneQuest = new int[8];

	public GameObject[] questSlot;
	public Sprite[] monsterImage;

	public int select_slotNumber;
	public Image select_MonsterImage;
	public Text selectInfoText;
	public UILocalize select_info;
	
	public int selectNumber;
	public string comInfo;
	public UILocalize selectInfoDialog;
	public GameObject showQuestAskwindow;

	
	public void ShowBoard()
	{
		// Takes the date part (MM/dd/yyyy) of the current time, written in the invariant culture
		// whatever the device's date format.
		string[] currentTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(' ');
		string savedDate = PlayerPrefs.GetString("QuestMakeTime");

		Debug.Log("현재 날짜 : " + currentTime[0]);
		Debug.Log("저장된 날짜 : " + savedDate);
		
		// A different date means a new day: done marks are cleared before SlotShuffle, because
		// SlotShuffle saves doneQuest along with the new slots. On the same day the board is only
		// redrawn from saved data.
		if(savedDate == null || savedDate != currentTime[0])
		{
			savedDate = currentTime[0];
			PlayerPrefs.SetString("QuestMakeTime",savedDate);
			
			for(int i=0; i<doneQuest.Length; i++)
			{
				doneQuest[i] = -1;
			}
			
			SlotShuffle();
		}

		ResetQuestSlot();
	}
	
	public void SaveQuest()
	{
		// Eight values joined by '/', such as '3/17/0/...'; LoadQuest splits on the same
		// character, so the slot order must match.
		string showQuestText = string.Empty + showQuest[0]+"/"+showQuest[1]+"/"+showQuest[2]+"/"+showQuest[3]+"/"+
			showQuest[4]+"/"+showQuest[5]+"/"+showQuest[6]+"/"+showQuest[7];
		
		
		PlayerPrefs.SetString("showQuest",showQuestText);


		string doneQuestText = string.Empty + doneQuest[0]+"/"+doneQuest[1]+"/"+doneQuest[2]+"/"+doneQuest[3]+"/"+
			doneQuest[4]+"/"+doneQuest[5]+"/"+doneQuest[6]+"/"+doneQuest[7];
		
		PlayerPrefs.SetString("DoneQuest",doneQuestText);
	}
	
	public void LoadQuest()
	{
		// Missing or shorter saved text splits into fewer than eight parts, so indexing past them
		// throws.
		string[] tempShowQuest = PlayerPrefs.GetString("showQuest").Split('/');
		
		for(int i=0; i<showQuest.Length; i++)
		{
			Debug.Log(tempShowQuest[i]);
			showQuest[i] = tempShowQuest[i];
		}


		string[] tempDoneQuest = PlayerPrefs.GetString("DoneQuest").Split('/');
		Debug.Log("QuestManager.tempDoneQuest : " + PlayerPrefs.GetString("DoneQuest"));

		for(int i=0; i<doneQuest.Length; i++)
		{
			Debug.Log("QuestManager.doneQuest : " + doneQuest[i]);
			// Convert.ToInt32 throws FormatException on a non-numeric part.
			doneQuest[i] = System.Convert.ToInt32(tempDoneQuest[i]);
		}
	}

	public void SlotShuffle()
	{
		int questCount;

		// Exclusive upper bound for Random.Range: EventFlow below 5 draws rows 0 to 34, below 10
		// rows 0 to 46, otherwise rows 0 to 78.
		questCount = 79;
		
		if(PlayerStats.instance.EventFlow < 5)
		{
			//dyurak Area
			questCount = 35;
		}

		else if(PlayerStats.instance.EventFlow < 10)
		{
			//Salisbury Area
			questCount = 47;
		}

		else if(PlayerStats.instance.EventFlow < 15)
		{
			questCount = 79;
		}

		Debug.Log("1");
		bool isDuplicate = false;
		
		for(int i=0; i<questSlot.Length; i++)
		{
			// The new id is compared only with slots 0 to i-1, because the inner loop breaks when
			// j reaches i, so stale later entries are ignored. A match sets isDuplicate, and i--
			// with continue redraws the same slot; this needs at least as many rows in range as
			// there are slots.
			showQuest[i] = questList[UnityEngine.Random.Range(0,questCount),0];
			
			for(int j=0; j<showQuest.Length; j++)
			{
				if(showQuest[i] == showQuest[j])
				{
					if(i == j)
					{
						break;
					}
					else
					{
						isDuplicate = true;
						break;
					}
				}
				
				isDuplicate = false;
			}
			
			if(isDuplicate)
			{
				i--;
				continue;
			}
		}
		
		// Save before ResetQuestSlot, since it reloads both arrays from PlayerPrefs.
		SaveQuest();
		
		ResetQuestSlot();
	}
	
	public void ResetQuestSlot()
	{
		LoadQuest();

		for(int i=0; i<questSlot.Length; i++)
		{
			// The stored id is used directly as the questList row index, so ids must equal row
			// positions.
			int questNumber = System.Convert.ToInt32(showQuest[i]);

			questSlot[i].GetComponent<QuestSlot>().quest_Number = questNumber;
			questSlot[i].GetComponent<QuestSlot>().quest_Name.key = questList[questNumber,1];
			questSlot[i].GetComponent<QuestSlot>().quest_Name.Localize();

			string[] rewardText;

			// The position of the first '/' in the reward type picks the layout: above 8 means
			// three parts, above 2 two parts, -1 one. 'Exp/Item' has it at 3 and gives 'Exp :
			// 100', a newline, then 'Item : Powder'; 'Gold' gives 'Gold : 100'.
			if(8 <questList[questNumber,5].IndexOf("/") )
			{
				rewardText = new string[12];
				string[] rewardTypes = questList[questNumber,5].Split('/');
				string[] rewardAmounts = questList[questNumber,6].Split('/');
				rewardText[0] = rewardTypes[0];
				rewardText[1] = " : ";
				rewardText[2] = rewardAmounts[0];
				rewardText[3] = "\n";
				rewardText[4] = rewardTypes[1];
				rewardText[5] = " : ";
				rewardText[6] = rewardAmounts[1];
				rewardText[7] = "\n";
				rewardText[8] = rewardTypes[2];
				rewardText[9] = " : ";
				rewardText[10] = rewardAmounts[2];		
			}

			else if(2 <questList[questNumber,5].IndexOf("/") )
			{
				rewardText = new string[7];
				string[] rewardTypes = questList[questNumber,5].Split('/');
				string[] rewardAmounts = questList[questNumber,6].Split('/');
				rewardText[0] = rewardTypes[0];
				rewardText[1] = " : ";
				rewardText[2] = rewardAmounts[0];
				rewardText[3] = "\n";
				rewardText[4] = rewardTypes[1];
				rewardText[5] = " : ";
				rewardText[6] = rewardAmounts[1];
			}

			else
			{
				rewardText = new string[3];
				rewardText[0] = questList[questNumber,5];
				rewardText[1] = " : ";
				rewardText[2] = questList[questNumber,6];
			}

			questSlot[i].GetComponent<QuestSlot>().quest_ComValue.LocalizeAddKeyList(rewardText);
			
			// Only 1 marks a slot done; -1 or any other value hides the cross and leaves the slot
			// selectable.
			if(doneQuest[i] == 1)
			{
				questSlot[i].GetComponent<QuestSlot>().isDone = true;
				questSlot[i].GetComponent<QuestSlot>().cross.enabled = true;
			}
			
			else
			{
				questSlot[i].GetComponent<QuestSlot>().isDone = false;
				questSlot[i].GetComponent<QuestSlot>().cross.enabled = false;
			}
		}
	}
	
	public void SelectBut()
	{
		ImgSetup();
		
		SelectInfoSetup();

		// Column 4 holds the dialog key for the quest description.
		selectInfoDialog.key = questList[selectNumber,4];
		selectInfoDialog.Localize();
	}

	public void OnClick_SelectQuest()
	{
		// A finished slot ignores the click. If PlayerStats already holds a quest (not -1), the
		// ask window opens and SetupNewQuest runs only from there; otherwise it runs at once.
		if(questSlot[select_slotNumber].GetComponent<QuestSlot>().isDone == false)
		{
			SoundManager.instance.ButSound("Click");

			if(PlayerStats.instance.quest_Number != -1)
			{
				showQuestAskwindow.SetActive(true);
			}
			else
			{
				SetupNewQuest();
			}
		}
	}

	public void HideAskWindow()
	{
		showQuestAskwindow.SetActive(false);
	}

	public void SetupNewQuest()
	{
		HideAskWindow();

		// The chosen slot number is stored in PlayerPrefs alongside the quest row copied into
		// PlayerStats.
		PlayerPrefs.SetInt("SelectSlotNumber", select_slotNumber);

		PlayerStats.instance.quest_Number = selectNumber;
		
		PlayerStats.instance.quest_MonsterName = questList[selectNumber,1];
		
		PlayerStats.instance.quest_Count = 0;
		
		// The goal comes from column 3, so row 8 gives 4; progress restarts at 0.
		PlayerStats.instance.quest_MaxCount = R_Int(questList[selectNumber,3]);

		UIManager.instance.CloseMenu();
		
		UIManager.instance.ShowMsg("SelectNewQuest");
	}

	public void SkipDialogMsg()
	{
		selectInfoDialog.typingSkip = true;
	}
	
	private void SelectInfoSetup()
	{
		// Builds key and text pairs for the name, place and goal lines, then the Compensation
		// heading. comInfo, the reward text copied from the chosen slot by QuestSlot.Select, is
		// then added to selectInfoText.
		string[] tempArray = new string[14];

		tempArray[0] = "QuestInfo_Name";
		tempArray[1] = " : ";
		tempArray[2] = questList[selectNumber, 1];
		tempArray[3] = "\n";
		tempArray[4] = "QuestInfo_Place";
		tempArray[5] = " : ";
		tempArray[6] = questList[selectNumber, 2];
		tempArray[7] = "\n";
		tempArray[8] = "QuestInfo_Goal";
		tempArray[9] = " : ";
		tempArray[10] = questList[selectNumber, 3];
		tempArray[11] = "\n";
		tempArray[12] = "Compensation";
		tempArray[13] = "\n";

		select_info.LocalizeAddKeyList(tempArray);
		
		selectInfoText.text += comInfo;
	}
	
	/// <summary>
	/// Maps the monster name to a sprite index in table order, Mushroom 0 through Vine 20, so
	/// monsterImage needs 21 sprites in that order. An unknown name keeps the previous sprite,
	/// which is then resized to its native size.
	/// </summary>
	private void ImgSetup()
	{
		//Dyurak//
		if(questList[selectNumber, 1] == "Mushroom")
		{
			select_MonsterImage.sprite = monsterImage[0];
		}
		else if(questList[selectNumber, 1] == "Slime")
		{
			select_MonsterImage.sprite = monsterImage[1];
		}
		else if(questList[selectNumber, 1] == "Snail")
		{
			select_MonsterImage.sprite = monsterImage[2];
		}
		else if(questList[selectNumber, 1] == "Frog")
		{
			select_MonsterImage.sprite = monsterImage[3];
		}
		else if(questList[selectNumber, 1] == "Murloc")
		{
			select_MonsterImage.sprite = monsterImage[4];
		}
		else if(questList[selectNumber, 1] == "Turtle")
		{
			select_MonsterImage.sprite = monsterImage[5];
		}
		else if(questList[selectNumber, 1] == "Lizardmen")
		{
			select_MonsterImage.sprite = monsterImage[6];
		}
		else if(questList[selectNumber, 1] == "StarFish")
		{
			select_MonsterImage.sprite = monsterImage[7];
		}
		else if(questList[selectNumber, 1] == "AcidRoot")
		{
			select_MonsterImage.sprite = monsterImage[8];
		}
		else if(questList[selectNumber, 1] == "Cannon")
		{
			select_MonsterImage.sprite = monsterImage[9];
		}

		//Dyurak//

		//Salisbury//
		else if(questList[selectNumber, 1] == "GiantWorm")
		{
			select_MonsterImage.sprite = monsterImage[10];
		}
		else if(questList[selectNumber, 1] == "WildBoar")
		{
			select_MonsterImage.sprite = monsterImage[11];
		}
		else if(questList[selectNumber, 1] == "Ogre")
		{
			select_MonsterImage.sprite = monsterImage[12];
		}
		//Salisbury//

		//Beulo//

		else if(questList[selectNumber, 1] == "Goblin_Knife")
		{
			select_MonsterImage.sprite = monsterImage[13];
		}
		else if(questList[selectNumber, 1] == "Goblin_Spear")
		{
			select_MonsterImage.sprite = monsterImage[14];
		}
		else if(questList[selectNumber, 1] == "Goblin_Bow")
		{
			select_MonsterImage.sprite = monsterImage[15];
		}
		else if(questList[selectNumber, 1] == "OwlBear")
		{
			select_MonsterImage.sprite = monsterImage[16];
		}
		else if(questList[selectNumber, 1] == "Ent")
		{
			select_MonsterImage.sprite = monsterImage[17];
		}
		else if(questList[selectNumber, 1] == "Bee")
		{
			select_MonsterImage.sprite = monsterImage[18];
		}
		else if(questList[selectNumber, 1] == "Flower")
		{
			select_MonsterImage.sprite = monsterImage[19];
		}
		else if(questList[selectNumber, 1] == "Vine")
		{
			select_MonsterImage.sprite = monsterImage[20];
		}
		//Beulo//

		select_MonsterImage.SetNativeSize();
	}
}
