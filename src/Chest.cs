using UnityEngine;

public class Chest : MonoBehaviour {
	public Sprite openBoxImage;
	public GameObject makeItem;

	public bool isRandom = true;

	// Use this for initialization
	void Start () {
		if(isRandom && 0.4 > Random.value)
		{
			Destroy(this.gameObject);
		}

		if (makeItem == null) {
				if(70 > Random.Range(0,100))
				{
					makeItem = ItemDatabase.instance.fieldItemObject[Random.Range(0,3)];
				}
				else if(70 > Random.Range(0,100))
				{
					makeItem = ItemDatabase.instance.fieldItemObject[Random.Range(4,6)];
				}
				else if(70 > Random.Range(0,100))
				{
					makeItem = ItemDatabase.instance.fieldItemObject[Random.Range(6,8)];
				}

		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			GetComponent<SpriteRenderer>().sprite = openBoxImage;
			GetComponent<BoxCollider2D>().enabled = false;
			SoundManager.instance.SoundEffect("Chest");

			// A chest whose three rolls in Start all failed holds nothing and opens empty.
			if(makeItem != null)
			{
				string itemName = makeItem.name;
				makeItem = Instantiate(makeItem, this.transform.position, this.transform.rotation ) as GameObject;
				makeItem.name = itemName;
				makeItem.GetComponent<Rigidbody2D>().AddForce(CoinManager.instance.throwCoin);
			}
			GoogleDataManager.instance.Achievement("Chest");
			Destroy(this.gameObject, 10f);
		}
	}
}
