/*
 * Scene-loading handlers for menu buttons; Play enters the tutorial first, and Quit exits the
 * application instead of changing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void Play() {
        SceneManager.LoadScene("Tutorial");
    }

    public void Credits() {
        SceneManager.LoadScene("Credits");
    }

    public void Back() {
        SceneManager.LoadScene("StartScreen");
    }
    public void Quit() {
        Application.Quit();
    }
}
