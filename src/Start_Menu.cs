/*
 * Handles the start menu's two buttons, playing the click clip on the GameControl-tagged object's
 * AudioSource only when soundMusic[1] is set. Start_Button calls GameControl.control.Load before
 * loading scene index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start_Menu : MonoBehaviour
{
    public AudioClip buttonclick;
    AudioSource buttonclicks;

    void Start()
    {
        buttonclicks = GameObject.FindGameObjectWithTag("GameControl").GetComponent<AudioSource>();
    }

    public void Start_Button()
    {
        if (GameControl.control.soundMusic[1])
        {
            buttonclicks.PlayOneShot(buttonclick, 1f);
        }

        GameControl.control.Load();
        SceneManager.LoadScene(2);
    }

    public void Exit_Button()
    {
        if (GameControl.control.soundMusic[1])
        {
            buttonclicks.PlayOneShot(buttonclick, 1f);
        }

        Application.Quit();
    }
}
