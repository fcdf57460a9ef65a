/*
 * Checks each frame whether the round has ended. No object named Player means a loss, and no
 * object tagged chara means a win. Either way it freezes time and waits for a key: R reloads this
 * scene, N loads the next build index, and Q returns to the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour
{
    GameObject play, enemy;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Scene scene = SceneManager.GetActiveScene();
        play = GameObject.Find("Player");
        enemy = GameObject.FindGameObjectWithTag("chara");

        if(play==null)
        {
            // Update still runs at time scale 0, so key polling keeps working while play is
            // frozen.
            Time.timeScale = 0;
            if(Input.GetKeyDown(KeyCode.R))
            {
                // Time scale persists across scene loads, so it is set back to 1 before loading,
                // or the new scene would start frozen.
                Time.timeScale = 1;
                SceneManager.LoadScene(scene.name);
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Time.timeScale = 1;
                SceneManager.LoadScene("Start");
            }
        }
        if(enemy==null)
        {
            Time.timeScale = 0;

            if(Input.GetKeyDown(KeyCode.N))
            {
                Time.timeScale = 1;
                SceneManager.LoadScene(scene.buildIndex+1);
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Time.timeScale = 1;
                SceneManager.LoadScene("Start");
            }
        }
    }
}
