using UnityEngine;

/// <summary>
/// Keeps this object only by chance when the scene starts.
/// </summary>
public class RandomGateEvent : MonoBehaviour {

	public int odd = 3;

	// Use this for initialization
	void Start () {
		// Random.Range with ints draws 1 to 9. With odd at 3, values 3 to 9 destroy the object, so
		// it survives 2 in 9 times.
		if(odd <= Random.Range (1,10))
		{
			Destroy (gameObject);
		}
	}
}
