/*
 * Menu buttons: Play loads the scene named in gameSceneName, and Quit exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuFrame : MonoBehaviour
{
    public string gameSceneName;
    public void Play()
    {
        SceneManager.LoadScene(gameSceneName);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
