/*
 * Loads the scene "main" followed by the given number, e.g. main2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageSelect : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
    }
    public void Select(int i) 
    { 
        SceneManager.LoadScene("main"+i);
    }
}
