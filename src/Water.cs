/*
 * Animates a water tile by flipping between two sprites every WaterManager.aniTime seconds,
 * choosing the top or middle pair once in Start by whether its starting sprite's name matches
 * waterTop_1.
 */
using UnityEngine;

public class Water : MonoBehaviour {
	
	public bool isTop;
	
	public bool isOn = true;
	
	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		if (sr.sprite.name == WaterManager.instance.waterTop_1.name) 
		{
			isTop = true;
		} else 
		{
			isTop = false;
		}
		WaterAni ();
	}
	
	private void WaterAni(){
		// isOn starts true, so the first frame shown is the second sprite of the pair.
		if (isTop) {
			if(isOn){
				sr.sprite = WaterManager.instance.waterTop_2;
			} else {
				sr.sprite = WaterManager.instance.waterTop_1;
			}
		} else {
			if(isOn){
				sr.sprite = WaterManager.instance.waterMid_2;
			} else {
				sr.sprite = WaterManager.instance.waterMid_1;
			}
		}
		isOn = !isOn;
		Invoke("WaterAni", WaterManager.instance.aniTime);
	}
}
