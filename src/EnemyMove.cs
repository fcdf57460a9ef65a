/*
 * Wanders in random legs while an object named Player exists. Each leg picks whole-number targets
 * for x and z. It then moves 0.05 local units per physics step along each axis until that axis'
 * timer reaches its target, and starts a new leg once both axes are done.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    float x;
    float z;
    float xtime;
    float ztime;
    bool xkey;
    bool zkey;
    bool timeflag = true;
    GameObject p;
    void Start() {
        p = GameObject.Find("Player");
    }
    void FixedUpdate()
    {
        p = GameObject.Find("Player");
        if(p!=null)
        { 
            if (timeflag)
            {
                // The int overload excludes the upper bound, so each target is between -2 and 2,
                // and its magnitude is the number of seconds of movement.
                x = Random.Range(-2, 3);
                z = Random.Range(-2, 3);
                timeflag = false;
            }
            if (!timeflag)
            {
                if (x > 0)
                {
                    // The timer runs with the target's sign, so one comparison works for either
                    // direction. For example, x = -1 moves left for about 1 s, which is 50 steps
                    // and 2.5 units at a 0.02 s step.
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
                    // A zero target finishes its axis at once, so x = z = 0 makes an empty leg and
                    // a new pick on the next step.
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
}
