using UnityEngine;

/// <summary>
/// One potion listed on the crafting screen: its button, its sprite and its potion id.
/// </summary>
[System.Serializable]
public class item
{
    public GameObject gameObject;
    public Sprite face;
    public int value;
}
