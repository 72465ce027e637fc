/*
 * Holds shared game state in static fields: the score, the best score, and a click gate that
 * TetrisPiece checks. Each frame it shows the score and saves a new best score for each tower
 * size, until GameEnded is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private bool gameEnded;
    public static GameManager instance;
    public LevelGeneration levelGeneration;
    public float clickCoolDownTime;
    public static bool canClick, cooldown;
    public static int score,highscore;
    public Text scoreText,highScore,levelText;
    private void Awake()
    {
        instance = this;   
    }
    void Start()
    {
        // Static fields keep their values across a scene reload, so they are reset here on every
        // start.
        canClick = true;
        cooldown = false;
        score = 0;
        // The best score is kept per tower size under "highscore" plus moduleCount, for example
        // "highscore3". The saved size is read here, as LevelGeneration may not have started yet.
        highscore = PlayerPrefs.GetInt("highscore"+ PlayerPrefs.GetInt("moduleCount",1),0);
        highScore.text = "最佳得分: " + highscore;
    }

    void Update()
    {
        // GetKey fires on every frame that Return is held, not only the first one.
        if (Input.GetKeyDown(KeyCode.R)||Input.GetKey(KeyCode.Return))
        {
            SceneManager.LoadScene(0);
        }
        scoreText.text = "<b>分数:  </b>" + score;
        if (score > highscore&&!gameEnded)
        {
            highscore = score;
            highScore.text = "最佳得分:  " + score;
               PlayerPrefs.SetInt("highscore"+levelGeneration.moduleCount, highscore);
        }
    }

    /// <summary>
    /// Closes the click gate at once. The coroutine reopens it after clickCoolDownTime seconds. The
    /// cooldown flag stops a second coroutine from starting while one is already waiting.
    /// </summary>
    public static void Clicked()
    {
        canClick = false;
        if (!cooldown)
        {
            instance.StartCoroutine(instance.ClickCoolDown());
        }
    }
    IEnumerator ClickCoolDown()
    {
        cooldown = true;
        yield return new WaitForSeconds(clickCoolDownTime);
        cooldown = false;
        canClick = true;
    }

    public void GameEnded()
    {
        gameEnded = true;
    }
}
