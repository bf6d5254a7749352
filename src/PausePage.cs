/*
 * Pause menu panel. Open shows it and sets the shared GameManager pause flag; each button calls
 * Close, which hides it, restores normal time scale and clears the flag, then goes on to the fail
 * page or the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePage : MonoBehaviour
{

    void Start()
    {
    }

    public void Open()
    {
        gameObject.SetActive (true);
        GameManager.isGamePause = true;
    }

    public void Close()
    {
        gameObject.SetActive (false);
        // Time.timeScale persists across scene loads, so it is restored here before Home loads
        // Menu.
        Time.timeScale = 1f;
        GameManager.isGamePause = false;
    }

    public void Continue()
    {
        //继续
        Close();
    }
    public void Restart()
    {
        Close ();
        // If GameManager.Obj is missing, Restart only closes the panel.
        if (GameManager.Obj) 
        {
            GameManager.Obj.ShowLevelFailPage ();
        }
     
    }
    public void Home()
    {

        Close();
        if (GameManager.Obj) 
        {
           GameManager.Obj.ShowLoadingPage ();
        }
        UIManager.IsLevelComplete = true;
        SceneManager.LoadScene("Menu");
    }

    // Update is called once per frame
    void Update()
    {

    }

}
