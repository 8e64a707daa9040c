using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    /// <summary>
    /// Moves the object to endPos on the chosen axis over moveTime seconds, repeating.
    /// </summary>
    public char pos = 'x';
    public float endPos = -4f;
    public float moveTime=450f;

	// Use this for initialization
	void Start ()
    {
        iTween.MoveTo(gameObject, iTween.Hash(pos, endPos, "time", moveTime, "LoopType", "Loop", "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update ()
    {
        
    }
}
