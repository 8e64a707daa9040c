/*
 * Loads the Main scene as soon as this object starts.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{

	bool touch;

	void Start ()
	{
       Application.LoadLevel("Main");
    }	
}
