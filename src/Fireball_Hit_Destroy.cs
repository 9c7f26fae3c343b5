/*
 * Removes this GameObject when its private Destroy method is invoked by name.
 */
using UnityEngine;

public class Fireball_Hit_Destroy : MonoBehaviour
{
    void Destroy()
    {
        Destroy(gameObject);
    }
}
