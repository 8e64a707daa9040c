/*
 * Each frame, eases the background toward a point built from the player's position and the
 * ScrollImage position scaled by the MapSize collider size, keeping z at 20.
 */
using UnityEngine;

public class BackGroundScroll : MonoBehaviour
{
	GameObject scrollImage;
	Vector2 mapSize;
	Vector2 scrollVector;
	Vector3	moveVector;
	Transform playerPos;
	public float xSmooth=1f;
	
	void  Start ()
	{
		scrollImage=GameObject.Find("ScrollImage");
		mapSize=GameObject.Find("MapSize").GetComponent<BoxCollider2D>().size;
		playerPos=GameObject.Find("Player").GetComponent<Transform>();
	}

	void  Update()
	{
		ImageScrolling();
	}

	void  ImageScrolling()
	{
		// Only the ScrollImage coordinate is divided by the map size: player x 10, image x 4 and
		// map width 20 give 9.8.
		scrollVector.Set(playerPos.position.x-scrollImage.transform.position.x/mapSize.x,
		                 playerPos.position.y-scrollImage.transform.position.y/mapSize.y);
		
		// The step is xSmooth * deltaTime on both axes; at 1 and 60 fps, the background covers
		// about 1/60 of the gap each frame.
		moveVector.Set(Mathf.Lerp(transform.position.x,scrollVector.x,xSmooth*Time.deltaTime),
		               Mathf.Lerp(transform.position.y,scrollVector.y,xSmooth*Time.deltaTime),20f);
		
		transform.position=moveVector;
	}
}
