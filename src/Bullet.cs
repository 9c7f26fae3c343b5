using UnityEngine;

/// <summary>
/// Damage per weapon level; a is the index in use.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float[] damage;
    public int a;
}
