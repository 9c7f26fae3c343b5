using UnityEngine;

/// <summary>
/// Persistent singleton holding the music AudioSource; reached through the static control field.
/// </summary>
public class DontDestroyMusic : MonoBehaviour
{
    public static DontDestroyMusic control;

    void Awake()
    {
        // As GameControl: the first instance survives scene loads and later copies destroy
        // themselves.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }
}
