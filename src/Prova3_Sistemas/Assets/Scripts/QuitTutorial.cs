/*
 * Loads the Game scene on the first frame any key or mouse button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitTutorial : MonoBehaviour
{
    #region Init/Update
    void Update() {
        if(Input.anyKeyDown) {
            SceneManager.LoadScene("Game");
        }
    }
    #endregion Init/Update
}
