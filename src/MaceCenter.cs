using UnityEngine;

public class MaceCenter : MonoBehaviour {
	public float speed = 20f;
	public int atk = 30;
	private Vector3 rota;
	public bool onMonster = false;
	
	void Update()
	{
		if(onMonster)
		{
			rota.Set(0,0,speed);
			transform.Rotate(rota * Time.deltaTime);
		}
	}
	public void DoNotWork()
	{
		onMonster = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}

	public void DoWork()
	{
		onMonster = true;
		GetComponent<SpriteRenderer>().enabled = true;
	}
}
