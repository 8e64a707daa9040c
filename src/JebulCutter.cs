/*
 * Fires a moving projectile that reveals three images in stages, travels sideways while active and
 * hides them all when its timer ends. Shot starts the chain: image one appears at once, image two
 * after showTime and image three after a second showTime. Remove is scheduled at removeTime, so
 * with the defaults the images show at 0, 0.2 and 0.4 seconds and vanish at 6.
 */
using UnityEngine;

public class JebulCutter : MonoBehaviour {

    public bool facingRight;

    public GameObject jebulImg1;
    public GameObject jebulImg2;
    public GameObject jebulImg3;
	/// <summary>
	/// Acts as a divisor: the speed is 1 / moveSpeed units per second, so 0.2 gives 5.
	/// </summary>
	public float moveSpeed = 0.2f;

    public float showTime = 0.2f;
    public float removeTime = 6.0f;
    public bool isWork = true;
	
    public void Shot()
    {
        GetComponent<AudioSource>().Play();
        isWork = true;
        jebulImg1.SetActive(true);
        Invoke("ImgOn_1", showTime);
        Invoke("Remove", removeTime);
    }

    void ImgOn_1()
    {
        jebulImg2.SetActive(true);
        Invoke("ImgOn_2", showTime);
    }

    void ImgOn_2()
    {
        jebulImg3.SetActive(true);
    }

    /// <summary>
    /// Sets the x scale to exactly 1 or -1, dropping any other x size.
    /// </summary>
    void Flip(bool _facing)
    {
        facingRight = _facing;
        if (facingRight)
        {
            Vector3 theScale;
            theScale = transform.localScale;
            theScale.x = 1;
            transform.localScale = theScale;
        }
        else
        {
            Vector3 theScale;
            theScale = transform.localScale;
            theScale.x = -1;
            transform.localScale = theScale;
        }
    }

    void Remove()
    {
        // Clearing isWork stops Update from moving the projectile.
        isWork = false;
        jebulImg1.SetActive(false);
        jebulImg2.SetActive(false);
        jebulImg3.SetActive(false);
    }

    void Update()
    {
        if (isWork)
        {
            if (facingRight)
            {
                transform.position += Vector3.right / moveSpeed * Time.deltaTime;
            }
            else
            {
                transform.position += Vector3.left / moveSpeed * Time.deltaTime;
            }
        }
    }
}
