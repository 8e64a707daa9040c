/*
 * Talks to a cross-promotion server by posting forms that carry the device's Android ID and
 * AppKey, then parsing replies separated by '|'. Start reads the ID and then requests the ad list.
 * Each request runs iLoadWebText, which calls OnLoadWebText with an eWebText index that chooses
 * how the reply is parsed. Ad icons are cached as PNG files in persistentDataPath or downloaded
 * through iLoadWebTexture. Their index is offset by _ADTexture so OnLoadWebTexture can find the
 * matching AdList slot. Resuming the app triggers a reward check that can add diamonds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;


using UnityEngine.UI;

public class csCrossShock : MonoBehaviour
{
	public static csCrossShock instance = null;
	/// <summary>
	/// BaseData sends this with every request.
	/// </summary>
	public string AppKey = string.Empty;

	#region -Transmit Value-
	/// <summary>
	/// GetAndroid_ID replaces this in Start before the first request is sent.
	/// </summary>
	private string UserKey = "SampleUser";
	#endregion

	/// <summary>
	/// Holds the last trimmed reply, or the error text when a request failed.
	/// </summary>
	private string WebResult = string.Empty;

	#region -Base URL-
	public string BaseIconUrl = "http://adserver.example/Icon";
	public string BaseUrl = "http://adserver.example:9696/Client/";
	#endregion

	public List<adItem> AdList = new List<adItem>();

	/// <summary>
	/// Values 0–6 choose how a text reply is parsed. Texture requests use _ADTexture plus a list
	/// index, so 10002 refers to AdList[2].
	/// </summary>
	public enum eWebText
	{
		_Error = 0,
		_Click = 1,
		_Done = 2,
		_GetReward = 3,
		_GetList = 4,
		_GameFeed = 5,
		_RankingFeed = 6,
		_ADTexture = 10000
	}

	public IEnumerator iLoadWebTexture(int ReturnIndex, string TextureUrl)
	{
		WWW www = new WWW(TextureUrl);
		yield return www;
		// On failure the callback gets null, and the request is disposed only after the callback
		// returns.
		if (www.error == null)
		{
			OnLoadWebTexture(true, ReturnIndex, www.texture);
		}
		else
		{
			OnLoadWebTexture(false, ReturnIndex, null);
		}
		www.Dispose();
	}

	public IEnumerator iLoadWebText(int ReturnIndex, string TextureUrl, WWWForm wform)
	{
		Debug.LogWarning ("CrossShock : iLoadWebText");
		WWW www = new WWW(TextureUrl, wform);
		yield return www;
		if (www.error == null)
		{
			// On failure the error string is passed in place of the body, so OnLoadWebText
			// receives error text as its value.
			OnLoadWebText(true, ReturnIndex, Encoding.UTF8.GetString(www.bytes).Trim());
		}
		else
		{
			OnLoadWebText(false, ReturnIndex, www.error);
		}
		www.Dispose();
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Debug.Log("Root! You try to make same instans! Check it Here");
			Destroy(this.gameObject);
			DontDestroyOnLoad(this.gameObject);
		}
	}

	void GetAndroid_ID()
	{
		// Reads Settings.Secure android_id through the current activity's content resolver via
		// JNI.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject Context = jo.Call<AndroidJavaObject>("getContentResolver");
		
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		UserKey = secure.CallStatic<string>("getString", Context, "android_id");
	}

	// Use this for initialization
	void Start ()
	{
		GetAndroid_ID ();
		Get_GameStart();
	}

	public void OnApplicationPause(bool pause)
	{
		// A false pause value means the app is resuming.
		if (pause == false)
		{
			Get_RewardCheck(1);
		}
	}
	
	void OnLoadWebTexture(bool Sucess, int ReturnIndex, object ReturnValue)
	{
		eWebText Return = (eWebText) ReturnIndex;
		Debug.Log(Sucess + "] OnLoadWebTexture:" + (eWebText)ReturnIndex);
		if (Sucess == false)
		{
			Debug.Log("[Error] OnLoadWebTexture:" + Return);
		}
		else
		{
			// Removes the _ADTexture offset to find the ad. The icon is saved under its IconName,
			// so later list loads read it from disk.
			string FileName = Application.persistentDataPath + '/' + AdList[ReturnIndex - (int)eWebText._ADTexture].IconName;
			SaveTextureFile(FileName, (ReturnValue as Texture2D));
			AdList[ReturnIndex - (int)eWebText._ADTexture].Texture = (ReturnValue as Texture2D) ;
		}
	}
	
	public static void SaveTextureFile(string fileName, Texture2D SaveImage)
	{
		byte[] bytes = SaveImage.EncodeToPNG();
		
		File.WriteAllBytes(fileName, bytes);
	}
	
	public static Texture2D LoadTextureFile(string fileName)
	{
		// LoadImage resizes the texture to the decoded image and returns false for bytes it cannot
		// decode, which gives null here.
		Texture2D tex = new Texture2D(4, 4, TextureFormat.ARGB32, false);
		byte[] bytes = File.ReadAllBytes(fileName);
		if (tex.LoadImage(bytes))
		{
			return tex;
		}
		else
		{
			return null;
		}
	}
	
	void OnLoadWebText(bool Sucess, int ReturnIndex, object ReturnValue)
	{
		Debug.LogWarning ("CrossShock : OnLoadWebText");
		string sValue = (string) ReturnValue;
		eWebText Return = (eWebText) ReturnIndex;
		sValue = sValue.Trim();
		WebResult = sValue;
		if (Sucess == false)
		{
			Debug.Log("[Error] OnLoadWebText:" + Return + " / " + sValue);
		}
		else
		{
			Debug.Log("OnLoadWebText:" + Return + " / " + Sucess + " / " + sValue);			
			// The first field is a status code and the rest are payload.
			string[] CutWeb = sValue.Split('|');
			switch (Return)
			{
			case eWebText._GetList:
				// Status "0" means no ads. A second field of "2" shows the CrossShock_Stop text;
				// anything else shows GetDataFromWeb.
				if(CutWeb[0] == "0")
				{
					//NoAD - disable to show ad list
					if(CutWeb[1] == "2")
					{
						if (MenuManager.instance.csText.gameObject) {
							MenuManager.instance.csText.key = "CrossShock_Stop"; 
							MenuManager.instance.csText.Localize ();
						}
					}
					else
					{
						if (MenuManager.instance.csText.gameObject) {
							MenuManager.instance.csText.key = "GetDataFromWeb"; 
							MenuManager.instance.csText.Localize ();
						}
					}
				}
				else
				{
					Debug.Log ("OnLoadWebText:Log 출력");
					AdList.Clear();
					for (int i = 1; i < CutWeb.Count(); i++)
					{
						// Entries shorter than five characters after trimming are skipped. In
						// "1|x|<entry>", only the second entry is added.
						if(CutWeb[i].Trim().Length < 5)
						{
							continue;
						}
						AdList.Add(new adItem(CutWeb[i]));
						string FileName = Application.persistentDataPath + '/' + AdList[AdList.Count() - 1].IconName;
						// Icons not yet cached are downloaded using the new entry's list index,
						// and the texture is filled in after the list may already be shown.
						if(!File.Exists(FileName))
						{
							RevEventImage(AdList.Count() - 1, AdList[AdList.Count() - 1].IconName);
						} 
						else
						{
							AdList[AdList.Count() - 1].Texture = LoadTextureFile(FileName);
						}
					}
					// The menu list is rebuilt only if its container object exists in the current
					// scene.
					if(GameObject.Find("CrossShock_Contant"))
					{
						MenuManager.instance.MakeCrossShockList();
					}
				}
				break;
			case eWebText._Click:
				Application.OpenURL(CutWeb[1]);
				break;
			case eWebText._GetReward:
				if(CutWeb[0] == "1")
				{
					Debug.LogWarning ("Result : " + CutWeb[1]);
					int GetValue = Convert.ToInt32(CutWeb[1]);
					if(GetValue > 0)
					{
						// Integer division truncates, so 25 gives 2 diamonds. A value of 5 passes
						// the check but adds 0 diamonds while still showing the message.
						GetValue = GetValue / 10; // Cent / 10  = Diamond
						UIManager.instance.CloseMenu_NoSound();
						UIManager.instance.ShowMsg("GetFreeDiamond");
						PlayerStats.instance.Diamond += GetValue;
					} 
				}
				break;
			}
		}
	}

	//Event
	public void RevEventImage(int index, string FileName)
	{
		StartCoroutine(iLoadWebTexture((int)eWebText._ADTexture + index, BaseIconUrl + "/" + FileName));
	}

	//Basic function
	public void BaseData(WWWForm wform)
	{
		wform.AddField("UserKey", UserKey);
		wform.AddField("AppKey", AppKey);
	}

	public void Get_GetList()
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		StartCoroutine(iLoadWebText((int) eWebText._GetList, BaseUrl + "GetList.aspx", wform));
	}

	public void Get_GameStart()
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		// The reply is tagged _GetList, so it is parsed as an ad list.
		StartCoroutine(iLoadWebText((int)eWebText._GetList, BaseUrl + "GameStart.aspx", wform));
	}
	
	public void Get_Click(string DestAppKey)
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		wform.AddField("DestAppKey", DestAppKey);
		StartCoroutine(iLoadWebText((int) eWebText._Click, BaseUrl + "Click.aspx", wform));
	}
	
	public void Get_RewardCheck(int RewardClear)
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		wform.AddField("RewardClear", RewardClear);
		StartCoroutine(iLoadWebText((int) eWebText._GetReward, BaseUrl + "RewardCheck.aspx", wform));
	}

	public void Get_GameFeed(int FeedType, string GameFeed)
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		// GameFeed and RankingFeed replies have no case in OnLoadWebText and are only logged.
		wform.AddField("GameFeed", GameFeed);
		StartCoroutine(iLoadWebText((int) eWebText._GameFeed, BaseUrl + "GameFeed.aspx", wform));
	}

	public void Get_RankingFeed(int RankingFeed)
	{
		WWWForm wform = new WWWForm();
		BaseData (wform);
		wform.AddField("RankingFeed", RankingFeed);
		StartCoroutine(iLoadWebText((int) eWebText._RankingFeed, BaseUrl + "RankingFeed.aspx", wform));
	}
}
