/*
 * Holds only a fire point transform; the class has no methods.
 */
using UnityEngine;

public class WeaponShooting : MonoBehaviour
{
    public Transform firePoint;
}
