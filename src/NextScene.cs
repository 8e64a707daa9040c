/*
 * Loads the IntroAni scene when ShowIntro is called.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NextScene : MonoBehaviour
{
	public void  ShowIntro()
	{
		Application.LoadLevel("IntroAni");
	}
}
