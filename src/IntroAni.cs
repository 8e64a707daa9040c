/*
 * Runs an intro animation whose events pause playback and show the next localized dialog key. The
 * first touch finishes the typing; a touch after that clears the text and resumes the animation.
 * IntroEvent1 must fire first, because it finds the dialog box and enables the touch panel.
 */
using UnityEngine;

public class IntroAni : MonoBehaviour
{
	Animator anim;

	[SerializeField]
	UILocalize local;

	public string[] keyVal;
	public int index;
	GameObject touchPanel;
		
	void Start ()
	{
		anim=GetComponent<Animator>();
		touchPanel=GameObject.Find("TouchPanel");
		TouchOff();
	}

    public void TouchOn()
    {
        touchPanel.SetActive(true);
    }

    public void TouchOff()
    {
        touchPanel.SetActive(false);
    }

	public void SkipDialog()
	{
		// The second branch runs only when typingSkip is already set at the time of the touch.
		if(!local.typingSkip)
		{
			local.typingSkip=true;
		}
		else
		{
			CleanMsg();
			AniPlay();
		}
	}

	private	void	ShowMsg()
	{
		local.key=keyVal[index];
		local.ResetTyping();
		local.Localize();			
	}

	private	void	CleanMsg()
	{
		local.key="textNull";
		local.ResetTyping();
		local.Localize();			
	}

	private	void	NextMsg()
	{
		// The index can reach keyVal.Length: with 9 keys, nine events leave it at 9.
		if(keyVal.Length>index)
		{
			index++;
		}
	}

	private	void	AniPlay()
	{
		// StopPlayback takes the Animator out of playback mode, so it advances normally again.
		anim.StopPlayback();
	}

	private	void	AniStop()
	{
		// StartPlayback puts the Animator into playback mode, which stops its normal advance until
		// AniPlay.
		anim.StartPlayback();
	}

	public void IntroEvent1()
	{
		// Replaces the serialized reference with the DialogMsgBox found in the scene.
		local=GameObject.Find("DialogMsgBox").GetComponent<UILocalize>();
		TouchOn();
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent2()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent3()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent4()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent5()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent6()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent7()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent8()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}

	public void IntroEvent9()
	{
		AniStop();
		ShowMsg();
		NextMsg();
	}	

	public void TouchEvent()
	{
		SkipDialog();	
	}

	public void NextScene()
	{
		Application.LoadLevel("Bellpunteu");
	}
}
