using UnityEngine;

public class Zombie_Healt : MonoBehaviour
{
    public float health;

    /// <summary>
    /// At zero health or below the zombie is destroyed.
    /// </summary>
    public void GiveDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
