/*
 * Runs a play session: each physics step adds half a point to the score shown in two text fields,
 * while a coroutine spawns a rock or waterfall obstacle at x = 32 every two to four seconds.
 * GameOver stops both, raises the game-over animation and destroys every object tagged Pedra or
 * Cachoeira; Play and Quit serve the buttons afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    #region Private Attributes
    private int score;
    /// <summary>
    /// Raw accumulator; the displayed score is its floor, so three steps give 1.5 and show 1.
    /// </summary>
    private float scoreSum;
    private bool gameOver = false;
    #endregion Private Attributes
    #region Public Attributes
    public Text GUIScore;
    public Text GUIGameOverScore;
    public GameObject cachoeira;
    public GameObject pedra;
    #endregion Public Attributes
    #region Init / Update

    // Start is called before the first frame update
    IEnumerator Start() {
        yield return StartCoroutine("GenerateObstacles");
    }

    void UpdateScore() {
        scoreSum += 0.5f;
        score = Mathf.FloorToInt(scoreSum);
        GUIScore.text = "Score: " + score.ToString();
        GUIGameOverScore.text = score.ToString();
    }
    #endregion Init / Update
    #region Coroutines
    IEnumerator GenerateObstacles() {
        // The integer overload excludes the upper bound, so the wait is 2, 3 or 4 seconds.
        yield return new WaitForSeconds(Random.Range(2, 5));
        if(Random.Range(0, 2) == 1) { //Cachoeira
            Instantiate(cachoeira, new Vector3(32, 0, 0), Quaternion.identity);
        }
        else { //DoubleRock
            Instantiate(pedra, new Vector3(32, 0, 0), Quaternion.identity);
        }
        // The flag is read only after the spawn, so a wait already running when GameOver is called
        // still ends with one obstacle.
        if(!gameOver)
            yield return StartCoroutine("GenerateObstacles");
    }
    #endregion Coroutines
    #region FixedUpdates
    void FixedUpdate() {
        if(!gameOver)
            UpdateScore();
    }
    #endregion FixedUpdates
    #region Interface Methods
    public void GameOver() {
        gameOver = true;

        //GameOver screen
        GameObject.Find("GameOverScreen").GetComponent<Animator>().SetBool("gameOver", true);
        //Kill all obstacle instances
        GameObject[] allRocks = GameObject.FindGameObjectsWithTag("Pedra");
        foreach(GameObject rock in allRocks) {
            Destroy(rock);
        }
        GameObject[] allCachoeiras = GameObject.FindGameObjectsWithTag("Cachoeira");
        foreach(GameObject waterfall in allCachoeiras) {
            Destroy(waterfall);
        }
    }

    //Botões
    public void Play() {
        SceneManager.LoadScene("Game");
    }
    public void Quit() {
        SceneManager.LoadScene("StartScreen");
    }
    #endregion Interface Methods
    }
