using UnityEngine;

public class DialogViewFontSize : MonoBehaviour {
	
	public bool halfSize = false;
	// Use this for initialization
	void Start () {
		if(!halfSize)
		{
			if(Screen.height >= 1400)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 80;
			}
			else if(Screen.height >= 700)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 36;
				
			}
			else if(Screen.height >= 400)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 22;
			}
			else
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 12;
			}
		}else{

			if(Screen.height >= 1400)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 80;
			}
			else if(Screen.height >= 700)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 24;
				
			}
			else if(Screen.height >= 400)
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 18;
			}
			else
			{
				GetComponent<UnityEngine.UI.Text>().fontSize = 12;
			}

		}
	}
}
