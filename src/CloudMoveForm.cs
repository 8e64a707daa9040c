/*
 * Uses iTween to move the object from startPoint on the axis named by pos to its scene position
 * over moveTime seconds, at linear speed.
 */
using UnityEngine;

public class CloudMoveForm : MonoBehaviour
{
    public float startPoint=4f;
    public char pos = 'x';
    public float moveTime=450f;

    // Use this for initialization
    void Start ()
    {
        iTween.MoveFrom(gameObject, iTween.Hash(pos, startPoint, "time", moveTime, "LoopType", "Loop", "easetype", iTween.EaseType.linear));
    }
	
    void Move()
    {

    }
}
