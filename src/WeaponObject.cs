/*
 * Asset type holding a weapon's shop data: name, description, cost and damage.
 */
using UnityEngine;

[System.Serializable]
public class WeaponObject : ScriptableObject
{
    public string description;

    public string weaponName = "Weapon Name Here";
    public int cost = 50;
    public int damage = 10;
}
