/*
 * Menu handlers: PlayGame loads the scene named by L1, and Quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Play : MonoBehaviour
{
    public string L1 = "L1";

    public void PlayGame()
    {
        SceneManager.LoadScene(L1);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
