/*
 * Keeps the flags in GameControl.control.soundMusic in step with the UI and audio sources: index 0
 * is the music flag and index 1 the sound-effects flag, and true means on. Awake sets the button
 * visuals from the stored flags. Music and Sound each flip one flag and apply it. OnLevelWasLoaded
 * reapplies the sound flag to every AudioSource in scenes 3 to 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMusic : MonoBehaviour
{
    public GameObject[] Zombies;
    public GameObject Musics;
    public Sprite[] MusicSprite;
    public GameObject SoundOffSprite;
    AudioSource[] sources;

    void Awake()
    {
        SoundOffSprite.SetActive(GameControl.control.soundMusic[1]);

        if (GameControl.control.soundMusic[0] == true)
        {
            // MusicSprite[1] is the on image and MusicSprite[0] the off image.
            Musics.GetComponent<Image>().sprite = MusicSprite[1];
        }
        else
        {
            Musics.GetComponent<Image>().sprite = MusicSprite[0];
        }
    }

    public void Music()
    {
        GameControl.control.soundMusic[0] = !GameControl.control.soundMusic[0];
        DontDestroyMusic.control.GetComponent<AudioSource>().mute = !GameControl.control.soundMusic[0];

        if (GameControl.control.soundMusic[0] == true)
        {
            Musics.GetComponent<Image>().sprite = MusicSprite[1];
        }
        else
        {
            Musics.GetComponent<Image>().sprite = MusicSprite[0];
        }
    }

    public void Sound()
    {
        GameControl.control.soundMusic[1] = !GameControl.control.soundMusic[1];
        GameControl.control.GetComponent<AudioSource>().mute = !GameControl.control.soundMusic[1];
        SoundOffSprite.SetActive(GameControl.control.soundMusic[1]);

        for (int i = 0; i < Zombies.Length; i++)
        {
            Zombies[i].GetComponent<AudioSource>().mute = !GameControl.control.soundMusic[1];
        }

        // Reruns the scene-load handler with the current scene index, so every source in the scene
        // picks up the new sound flag.
        OnLevelWasLoaded(Application.loadedLevel);
    }

    void OnLevelWasLoaded(int level)
    {
        sources = FindSceneObjectsOfType(typeof(AudioSource)) as AudioSource[];

        // Only scene indices 3 through 12 are affected; in other scenes this handler mutes
        // nothing.
        if (level > 2 && level < 13)
        {
            foreach (AudioSource source in sources)
            {
                source.mute = !GameControl.control.soundMusic[1];
            }
            // If the music source was among those found, the loop gave it the sound flag; this
            // line restores the music flag.
            DontDestroyMusic.control.GetComponent<AudioSource>().mute = !GameControl.control.soundMusic[0];
        }
    }
}
