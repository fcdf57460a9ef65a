/*
 * Player tank moved by W, A, S and D in local space at 0.05 units per physics step. It leaves
 * footprints as it moves and is destroyed by a tama hit.
 */
using UnityEngine;

public class PlyerTank : MonoBehaviour
{
    public int i;
    public GameObject footPrintPrefab;
    private float time = 0.5f;
    private float sei = 0.35f;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // A fresh press sets the timer to 0.5, which is above sei, so the first held step drops a
        // print at once.
        if (Input.GetKeyDown(KeyCode.W))
        {
            time = 0.5f;
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            time = 0.5f;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            time = 0.5f;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            time = 0.5f;
        }
        if (Input.GetKey(KeyCode.W))
        {
            this.transform.Translate(0f, 0f, 0.05f);
            // All four keys share one timer, so holding two keys adds time twice per step and
            // prints come twice as often.
            time += Time.deltaTime;
            if (time > sei)
            {
                time = 0;

                // Prints sit at height 0.51 under the tank. Holding W alone at a 0.02 s step gives
                // one print at once, then one every 18 steps, when time first exceeds 0.35 at
                // 0.36.
                Instantiate(footPrintPrefab, new Vector3(this.transform.position.x, 0.51f, this.transform.position.z), this.transform.rotation);
            }
        }
        if (Input.GetKey(KeyCode.S))
        {
            this.transform.Translate(0f, 0f, -0.05f);
            time += Time.deltaTime;
            if (time > sei)
            {
                time = 0;

                Instantiate(footPrintPrefab, new Vector3(this.transform.position.x, 0.51f,this.transform.position.z), this.transform.rotation);
            }
        }
        if (Input.GetKey(KeyCode.D))
        {
            this.transform.Translate(0.05f, 0f, 0f);
            time += Time.deltaTime;
            if (time > sei)
            {
                time = 0;

                Instantiate(footPrintPrefab, new Vector3(this.transform.position.x, 0.51f, this.transform.position.z), this.transform.rotation);
            }
        }
        if (Input.GetKey(KeyCode.A))
        {
            this.transform.Translate(-0.05f, 0f, 0f);
            time += Time.deltaTime;
            if (time > sei)
            {
                time = 0;

                Instantiate(footPrintPrefab, new Vector3(this.transform.position.x, 0.51f, this.transform.position.z), this.transform.rotation);
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama")
        {
            Destroy(this.gameObject);
        }
    }
}
