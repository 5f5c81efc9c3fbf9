/*
 * Level select screen: names and labels the first 100 child buttons 1 to 100, enables levels only
 * up to the saved progress, and on a click stores the clicked button's name for the next scene's
 * player script before loading that scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelSelect : MonoBehaviour
{
    public Button[] allLevels;
    public static bool call;
    public static string level;
  
  
    // Use this for initialization
    void Start()
    {
        print(PlayerPrefs.GetInt("level"));
        for (int i = 0; i < 100; i++)
        {
            transform.GetChild(i).name = (i + 1).ToString();
            transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
           
        }

        for (int i = 0; i < allLevels.Length; i++)
        {
            // Saved progress is a 0-based index, so a saved 0 unlocks only the first button.
            if (PlayerPrefs.GetInt("level") >= i)
            {
                allLevels[i].interactable = true;
            }
            else
            {
                allLevels[i].interactable = false;
            }
        }
    }

    public void buttonClick()
    {
        call = true;
        level = EventSystem.current.currentSelectedGameObject.transform.name;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
