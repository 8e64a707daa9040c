/*
 * Moves a boss projectile sideways and reveals its three images one after another. Shot plays the
 * sound, shows the first image and schedules the next ones showTime apart, with Remove after
 * removeTime. Flip, sent by the event script, sets the direction, and Update moves the projectile
 * while isWork is true.
 */
using UnityEngine;

public class BossMagic_JebulCutter : MonoBehaviour
{
    public bool facingRight;
    public GameObject jebulImg1, jebulImg2, jebulImg3;
    public float moveSpeed = 0.2f, showTime = 0.2f, removeTime = 6f;
    public bool isWork = true;

    public void Shot()
    {
        this.GetComponent<AudioSource>().Play();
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
    /// Sets x scale to exactly 1 or -1 instead of negating it, so repeated calls with the same
    /// value leave the facing unchanged.
    /// </summary>
    void Flip(bool _facing)
    {
        facingRight = _facing;
        if (facingRight)
        {
            Vector3 scale = this.transform.localScale;
            scale.x = 1;
            this.transform.localScale = scale;
        }
        else
        {
            Vector3 scale = this.transform.localScale;
            scale.x = -1;
            this.transform.localScale = scale;
        }
    }
    /// <summary>
    /// Only hides the images and stops the motion.
    /// </summary>
    void Remove()
    {
        isWork = false;
        jebulImg1.SetActive(false);
        jebulImg2.SetActive(false);
        jebulImg3.SetActive(false);
    }
    /// <summary>
    /// Speed is 1 / moveSpeed units per second: the default 0.2 gives 5, so over the default 6 s
    /// the projectile covers about 30 units.
    /// </summary>
    void Update()
    {
        if (isWork)
        {
            if (facingRight)
                this.transform.position += Vector3.right / moveSpeed * Time.deltaTime;
            else
                this.transform.position += Vector3.left / moveSpeed * Time.deltaTime;
        }
    }
}
