/*
 * Shows one weapon and its right arm, and points WeaponShooting's firePoint at that weapon's
 * bullet point.
 */
using UnityEngine;

public class Switch_Weapon : MonoBehaviour
{
    public WeaponShooting weaponshooting;

    public GameObject weapons_s;

    public GameObject[] weapons;
    public GameObject[] bulletPoints;
    public GameObject[] right_arms;

    public bool[] weapon_bool;

    public int selectedWeapon = 0;

    void Start()
    {
        weaponshooting = weapons_s.GetComponent<WeaponShooting>();

        // Each true entry is selected in ascending order, so the last true one wins; if none is
        // true, the scene layout is left as it is.
        for (int i = 0; i < weapon_bool.Length; i++)
        {
            if (weapon_bool[i])
            {
                SelectWeapon(i);
            }
        }
    }

    void SelectWeapon(int weaponIndex)
    {
        selectedWeapon = weaponIndex;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(i == weaponIndex);
            // weapons, right_arms and bulletPoints are indexed in parallel, so the other two
            // arrays need at least as many entries as weapons.
            right_arms[i].SetActive(i == weaponIndex);
            if (i == weaponIndex)
            {
                weaponshooting.firePoint = bulletPoints[i].transform;
            }
        }
    }
}
