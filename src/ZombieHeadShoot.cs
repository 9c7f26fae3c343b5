/*
 * Turns a bullet hit on this head collider into a headshot. The bullet is destroyed, the head
 * sprite is cleared and blood and text effects are spawned under this object for one second. After
 * one more second, the parent Zombie_HealtF takes 110 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieHeadShoot : MonoBehaviour
{
    SpriteRenderer sr;
    Zombie_HealtF health;
    Collider2D coll;
    GameObject hst;
    GameObject hblood;

    public GameObject HeadShootText;
    public GameObject HeadBlood;
    public Transform HeadShootTextPoint;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        health = GetComponentInParent<Zombie_HealtF>();
        coll = GetComponent<BoxCollider2D>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            Destroy(other.gameObject);

            sr.sprite = null;

            // Trigger colliders raise no OnCollisionEnter2D, so later bullets pass through and the
            // headshot cannot fire twice.
            coll.isTrigger = true;

            hblood = Instantiate(HeadBlood);
            hblood.transform.parent = transform;
            // The blood appears one unit below the text point.
            hblood.transform.position = new Vector3(HeadShootTextPoint.position.x, HeadShootTextPoint.position.y - 1, HeadShootTextPoint.position.z);

            hst = Instantiate(HeadShootText);
            hst.transform.parent = transform;
            hst.transform.position = HeadShootTextPoint.position;

            Destroy(hst, 1f);
            Destroy(hblood, 1f);

            StartCoroutine(ExpBody());
        }
    }

    private IEnumerator ExpBody()
    {
        // The delay matches the effects' one-second lifetime before the body takes the damage.
        yield return new WaitForSeconds(1);
        health.GiveDamage(110);
    }
}
