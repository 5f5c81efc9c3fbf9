/*
 * Menu button handlers. Start initializes the ad SDK and preloads an interstitial. The scene
 * buttons load scenes by build index relative to the active scene, and the other buttons pause,
 * quit or open web pages.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ui : MonoBehaviour {
    // Use this for initialization
    void Start () {
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial(null);
    }
	public void restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void play()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void back()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    public void home()
    {
        // Home is fixed at build index 1.
        SceneManager.LoadScene(1);
    }
    public void pause()
    {
        // Toggles only between 0 and 1; any other time scale is left unchanged.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }
        else if (Time.timeScale == 1)
        {
            Time.timeScale = 0f;
        }
    }
    public void quit()
    {
        Application.Quit();
    }

    public void OnRateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=helix.jump.piano.tiles");
    }

    public void OnMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }
    public void privacy()
    {
        Application.OpenURL("https://examplestudio.example/2018/12/examplestudio-privacy-policy.html");
    }
    

}
