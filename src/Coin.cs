using UnityEngine;

public class Coin : MonoBehaviour {
	public bool coinOn = false;
	public int coinValue = 1;

	// Use this for initialization
	void Start () {	
	
	}

	public void CoinOn()
	{
		coinOn = true;
		GetComponent<Animator>().enabled = true;
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<CircleCollider2D>().enabled = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
	}

	public void CoinOff()
	{
		coinOn = false;
		coinValue = 0;
		SoundManager.instance.SoundEffect("Coin");
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<CircleCollider2D>().enabled = false;
		GetComponent<Animator>().enabled = false;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
}
