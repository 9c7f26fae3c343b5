/*
 * Runs a one-time conversation: touching the Player pauses the game, shows chatBlog and sets
 * PrincessSaved, so Start destroys this object on later loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishChat : MonoBehaviour
{
    public GameObject chatBlog;
    // Start is called before the first frame update
    void Start()
    {
        if(GameControl.control.PrincessSaved == true)
        {
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {   
            Time.timeScale = 0;
            chatBlog.SetActive(true);
            GameControl.control.PrincessSaved = true;
        }
    }

    public void Skip()
    {
        SceneManager.LoadScene(2);
        // timeScale was set to 0 on contact; restoring it keeps the next scene from starting
        // frozen.
        Time.timeScale = 1;
    }
}
