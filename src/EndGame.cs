/*
 * When this object's trigger meets a collider tagged End, the game-over sequence runs. It shakes
 * the camera, swaps to the game-over panel showing the score, and tells GameManager to stop saving
 * high scores. Three seconds later it reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    private bool ran;
    public GameObject defaultUI;
    public GameObject gameOverUI;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // The ran flag lets the sequence run only once, even if more End colliders enter.
        if (other.tag=="End"&&!ran)
        {
            CameraShake.shakeDuration = 0.6f;
            defaultUI.SetActive(false);
            gameOverUI.SetActive(true);
            // The score label is taken from the second child of gameOverUI.
            gameOverUI.transform.GetChild(1).GetComponent<Text>().text = "分数: "+GameManager.score;
            GameManager.instance.GameEnded();
            StartCoroutine(RestartScene());
            ran = true;
        }
    }
    IEnumerator RestartScene()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(0);
    }
}
