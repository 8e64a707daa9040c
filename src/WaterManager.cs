using UnityEngine;

/// <summary>
/// Scene singleton holding the two frames of the water tiles, which Water swaps every aniTime
/// seconds. A tile whose starting sprite is waterTop_1 is a top tile; every other tile uses the mid
/// frames.
/// </summary>
public class WaterManager : MonoBehaviour {
	public static WaterManager instance = null;

	public Sprite waterTop_1;
	public Sprite waterTop_2;
	public Sprite waterMid_1;
	public Sprite waterMid_2;

	// Seconds per frame.
	public float aniTime = 0.5f;

	// Set in Awake because Water.Start reads it.
	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this) {
			Debug.Log ("Root! You try to make same instans! Check it Here");
			Destroy(gameObject);
		}
	}
}
