using UnityEngine;

public class CoinManager : MonoBehaviour {
	public static CoinManager instance = null; // 자기 자신을 넣습니다.
	public GameObject coin = null;
	public GameObject useCoin = null;
	
	public GameObject[] coinList;

	public Vector2 throwCoin;
	// Use this for initialization
	void Awake()
	{
		if (instance == null) // 인스턴스 변수가 비어있다면 여기에 생성합니다.
			instance = this;
		else if (instance != this) { // 인스턴스 변수가 비어있지 않고 자기 자신이 아니라면
			Debug.Log ("Root! You try to make same instans! Check it Here");
			Destroy(gameObject); // 자기 자신을 파괴합니다. (만들지 않음)
			DontDestroyOnLoad(gameObject); // 객체를 파괴하지 않습니다.
		}
	}
	void Start () {
		coinList = new GameObject[1];
		coinList[0] = Instantiate(coin, Vector3.zero, transform.rotation) as GameObject;
		throwCoin = new Vector2(0f,200f);
	}
	
	public void MakeCoin()
	{
		for(int i = 0; i < coinList.Length; i++)
		{
			if(! coinList[i].GetComponent<Coin>().coinOn)
			{
				coinList[i].GetComponent<Coin>().CoinOn();
				useCoin = coinList[i];

				useCoin.transform.parent = GameObject.Find("ItemManager").transform;

				return;
			}
		}
		
		GameObject[] backUp = new GameObject[coinList.Length + 1];
		for(int i = 0; i < coinList.Length; i ++)
		{
			backUp[i] = coinList[i];
		}
		backUp[backUp.Length - 1] = Instantiate(coin, Vector3.zero, transform.rotation) as GameObject;
		backUp[backUp.Length - 1].GetComponent<Coin>().CoinOn();
		coinList = backUp;
		
		useCoin = coinList[coinList.Length - 1];

		useCoin.transform.parent = GameObject.Find("ItemManager").transform;
		
	}
}
