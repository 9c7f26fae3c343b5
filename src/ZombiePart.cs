/*
 * When a Bullet enters this trigger, applies the bullet's damage scaled by damageFactor to the
 * linked Zombie_Healt.
 */
using UnityEngine;

public class ZombiePart : MonoBehaviour
{
    [Space]
    public float damageFactor;
    public Zombie_Healt healt;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        var bullet = collider.GetComponent<Bullet>();

        if(bullet != null)
        {
            // A bullet with damage[a] of 10 hitting a part with factor 1.5 deals 15.
            var damage = bullet.damage[bullet.a] * damageFactor;
            healt.GiveDamage(damage);
            Debug.Log(damage);
        }
    }
}
