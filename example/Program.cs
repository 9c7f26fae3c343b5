// The start: plays the engine's part for the main menu scene, made as the scene would hold it, then
// clicks the menu button named by each command-line word and prints what changed.
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    static void Main(string[] words)
    {
        // Application.Quit only raises this event, so a quit button shows up as this line and the
        // loop goes on.
        Application.quitting += () => System.Console.WriteLine("Application quit");

        GameObject game = new GameObject("GameControl") { tag = "GameControl" };
        AudioSource sounds = game.AddComponent<AudioSource>();
        GameControl control = game.AddComponent<GameControl>();
        // Index 0 is printed as music and index 1 as sound below; both start on.
        control.soundMusic = new[] { true, true };

        GameObject music = new GameObject("Music");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroyMusic>();

        GameObject menu = new GameObject("Menu");
        // The menu stays inactive while its scripts and fields are set up, because AddComponent on
        // an inactive object sends no Awake. SetActive(true) then wakes them all with their fields
        // already filled.
        menu.SetActive(false);
        Start_Menu start = menu.AddComponent<Start_Menu>();
        start.buttonclick = new AudioClip { name = "click" };
        SoundMusic settings = menu.AddComponent<SoundMusic>();
        settings.Zombies = new GameObject[0];
        settings.Musics = new GameObject("Music_Button");
        settings.Musics.AddComponent<Image>();
        settings.Musics.transform.SetParent(menu.transform);
        settings.MusicSprite = new[] { new Sprite { name = "music off" }, new Sprite { name = "music on" } };
        settings.SoundOffSprite = new GameObject("SoundOff");
        settings.SoundOffSprite.transform.SetParent(menu.transform);
        menu.SetActive(true);
        // One frame runs Start on every enabled behaviour before any click.
        Host.Run(1, 0.02f);

        foreach (string word in words)
        {
            MonoBehaviour button = null;
            MethodInfo click = null;
            foreach (MonoBehaviour script in new MonoBehaviour[] { start, settings })
            {
                // DeclaredOnly and the empty parameter list limit a match to parameterless public
                // methods that the script's own class declares, so inherited MonoBehaviour methods
                // can't be clicked.
                MethodInfo method = script.GetType().GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, System.Type.EmptyTypes);
                // Start_Menu is searched first, so a name that both scripts declare goes to it.
                if (click == null && method != null)
                {
                    button = script;
                    click = method;
                }
            }
            if (click == null)
            {
                System.Console.WriteLine(word + ": no menu button of that name");
                continue;
            }

            click.Invoke(button, null);
            // This frame lets a scene load send OnLevelWasLoaded, new scripts run Start, and
            // zero-wait coroutines and Destroy calls take effect before the state is printed.
            Host.Run(1, 0.02f);
            // The click count adds up over the whole run: played keeps every clip given to the
            // GameControl object's AudioSource.
            System.Console.WriteLine(word + ": music " + control.soundMusic[0] + " (muted " + musicSource.mute + "), sound " + control.soundMusic[1]
                + " (muted " + sounds.mute + "), clicks played " + sounds.played.Count + ", scene " + Application.loadedLevel);
            if (word == "Start_Button")
            {
                System.Console.WriteLine((File.Exists(Application.persistentDataPath + "/playerInfo.dat") ? "  loaded from the save: " : "  no save file: ")
                    + "levels " + control.levels + ", high level " + control.high_level + ", bitcoins " + control.bitcoins + ", potions " + control.potions);
            }
        }
    }
}
