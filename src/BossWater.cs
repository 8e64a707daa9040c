/*
 * PlayerManager.Jump is called on every physics step in which the player touches this body.
 */
using UnityEngine;

public class BossWater : MonoBehaviour
{
    void OnCollisionStay2D(Collision2D coll)
    {
        if(coll.gameObject.tag=="Player")
        {
            PlayerManager.instance.Jump();
        }
    }
}
