/*
 * Rear part of a water spell. On start it spawns the front part, ties it on with a
 * DistanceJoint2D, copies the facing to it, and sets both to be destroyed after 10 seconds. Each
 * physics step it stops if a linecast hits the OnPlatform layer, drops the joint once the front's
 * circle collider is off, and moves sideways while isMove holds. Monsters it touches get MagicDMG
 * on contact and on every step of staying. A touching player turns it into a kinematic trigger
 * until the player leaves.
 */
using UnityEngine;

public class WaterMagicBack : MonoBehaviour
{
    public bool checkFront;
    public Transform frontcheck;
    public Transform centercheck;
    public Transform frontMakePoint;
    public GameObject waterFront;
    public bool facingRight;
    public float moveSpeed = 0.2f;
    
    bool isMove = true;

    // Use this for initialization
    void Start()
    {
        // The prefab reference is replaced by the spawned copy, so the joint, the facing and the
        // 10-second Destroy all act on the instance.
        waterFront = Instantiate(waterFront, frontMakePoint.position, frontMakePoint.rotation) as GameObject;
        GetComponent<DistanceJoint2D>().connectedBody = waterFront.GetComponent<Rigidbody2D>();

        waterFront.GetComponent<WaterMagic>().facingRight = facingRight;

        Destroy(gameObject, 10);
        Destroy(waterFront, 10);
    }

    // 방향에 따른 뒤집기
    void Flip(bool _facing)
    {
        // Sets the x scale of both parts to 1 or -1 to match the facing.
        facingRight = _facing;

        if (facingRight)
        {
            Vector3 _vec = transform.localScale;
            _vec.x = 1;
            transform.localScale = _vec;
            waterFront.transform.localScale = _vec;
        }
        else
        {
            Vector3 _vec = transform.localScale;
            _vec.x = -1;
            transform.localScale = _vec;
            waterFront.transform.localScale = _vec;
        }
    }

    void FixedUpdate()
    {
        // Shifting 1 by the layer index builds a mask with only that layer; for example, layer 8
        // gives 256.
        checkFront = Physics2D.Linecast(centercheck.transform.position, frontcheck.transform.position, 
                                                1 << LayerMask.NameToLayer("OnPlatform"));

        if (checkFront)
        {
            Remove();
        }

        // Once the front's collider is off, the rear is freed from the joint.
        if(!waterFront.GetComponent<CircleCollider2D>().enabled)
        {
            GetComponent<DistanceJoint2D>().enabled = false;
        }

        if (isMove)
        {
            if (facingRight)
            {
                // The speed is 1 / moveSpeed units per second, so 0.2 gives 5, and a smaller
                // moveSpeed is faster.
                transform.position += Vector3.right / moveSpeed * Time.deltaTime;
            }
            else
            {
                transform.position += Vector3.left / moveSpeed * Time.deltaTime;
            }
        }
    }

    public void Remove()
    {
        GetComponent<Animator>().SetTrigger("Remove");
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Collider2D>().enabled = false;
        GetComponent<DistanceJoint2D>().enabled = false;
        isMove = false;
    }

    public void RemoveFromBoss()
    {
        // Remove runs one second after this call.
        Invoke("Remove",1f);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // On player contact the body becomes a kinematic trigger that the player can pass
            // through; OnTriggerExit2D restores both settings.
            GetComponent<Collider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            // Damage is passed on every step of contact, so a monster that stays in contact is hit
            // again each step.
            coll.gameObject.GetComponent<MonsterBehavior>().GetDamage(PlayerStats.instance.MagicDMG);
        }
        if (coll.gameObject.tag == "NoAniMonster")
        {
            // SendMessage calls any GetDamage method on that object's components.
            coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
        }

        if (coll.gameObject.tag == "Player")
        {
            GetComponent<Collider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<Collider2D>().isTrigger = false;
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            coll.gameObject.GetComponent<MonsterBehavior>().GetDamage(PlayerStats.instance.MagicDMG);
        }

        if (coll.gameObject.tag == "NoAniMonster")
        {
            coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Monster")
        {
            coll.gameObject.GetComponent<MonsterBehavior>().GetDamage(PlayerStats.instance.MagicDMG);
        }

        if (coll.gameObject.tag == "NoAniMonster")
        {
            coll.gameObject.SendMessage("GetDamage", PlayerStats.instance.MagicDMG);
        }
    }
}
