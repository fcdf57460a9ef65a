using UnityEngine;

/// <summary>
/// Removes its object three seconds after it appears, which keeps spawned footprints from piling
/// up.
/// </summary>
public class FatDes : MonoBehaviour
{
    float time;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > 3)
        {
            time = 0;

            Destroy(this.gameObject);
        }

    }
}
