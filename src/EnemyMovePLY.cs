/*
 * Wanders in random legs along local x and z. Each leg draws float targets and moves 0.05 units
 * per physics step on each axis until that axis' signed timer reaches its target, then draws
 * again. It moves whether or not a Player exists.
 */
using UnityEngine;

public class EnemyMovePLY : MonoBehaviour
{
    GameObject p;
    float x;
    float z;
    float xtime;
    float ztime;
    float xk, zk;
    bool xkey;
    bool zkey;
    bool timeflag = true;
    void Start()
    {
        p = GameObject.Find("Player");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (timeflag)
        {
            // The float overload gives targets from -1 to 1, read as seconds; for example, 0.4
            // moves about 20 steps, or 1 unit, at a 0.02 s step.
            x = Random.Range(-1f, 1f);
            z = Random.Range(-1f, 1f);
            timeflag = false;
        }
        if (!timeflag)
        {
            if (x > 0)
            {
                xtime += Time.deltaTime;
                if (x > xtime)
                {
                    transform.Translate(0.05f, 0, 0);
                }
                else
                {
                    xkey = true;
                }
            }
            else if (x < 0)
            {
                xtime -= Time.deltaTime;
                if (x < xtime)
                {
                    transform.Translate(-0.05f, 0, 0);
                }
                else
                {
                    xkey = true;
                }
            }
            else
            {
                xkey = true;
            }
            if (z > 0)
            {
                ztime += Time.deltaTime;
                if (z > ztime)
                {
                    transform.Translate(0, 0, 0.05f);
                }
                else
                {
                    zkey = true;
                }
            }
            else if (z < 0)
            {
                ztime -= Time.deltaTime;
                if (z < ztime)
                {
                    transform.Translate(0, 0, -0.05f);
                }
                else
                {
                    zkey = true;
                }

            }
            else
            {
                zkey = true;
            }
            // An axis that is done stays done until the other one is too, so the shorter axis
            // holds still while the longer one finishes.
            if (xkey && zkey)
            {
                xkey = false;
                zkey = false;
                xtime = 0;
                ztime = 0;
                timeflag = true;
            }
        }
    }
}
