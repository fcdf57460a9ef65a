/*
 * Spawns footPrintPrefab at this object's pose whenever accumulated physics time passes half a
 * second, then restarts the count.
 */
using UnityEngine;

public class Ashiato : MonoBehaviour
{
    public GameObject footPrintPrefab;
    private float time;
    private void FixedUpdate()
    {
        time += Time.deltaTime;

        if (time > 0.5f)
        {
            time = 0;

            Instantiate(footPrintPrefab, transform.position, transform.rotation);
        }
    }
}
