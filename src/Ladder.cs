using UnityEngine;

public class Ladder : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
