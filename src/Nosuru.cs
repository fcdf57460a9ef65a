/*
 * Player turret that aims at the mouse cursor each physics step and fires on left-click. A shot
 * needs Spownflag above 0 and over 0.05 s since the last shot. Each shot spends one Spownflag,
 * which Ballet returns when a bullet reaches its hit count.
 */
using UnityEngine;

public class Nosuru : MonoBehaviour
{
    private float distance;
    private Plane plane = new Plane();
    public GameObject bullet;
    public Transform muzzle;
    public float speed = 1000.0f;
    float Inter;
    public int Spownflag = 5;
    private float time;
    private bool Interflag = true;
    void Start()
    {

    }
    private void FixedUpdate()
    {
        Vectorer();
        if(Spownflag==0)
        {
            Interflag = false;
        }
        if(Interflag==false)
        {
            Inter += Time.deltaTime;
            if(Inter>0)
            {
                Interflag = true;
                Inter = 0;
            }
        }
        if (0 < Spownflag && Interflag)
        {
            SpownBallet();
        }
    }

    private void Vectorer()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // The cursor ray is cut by a horizontal plane at the turret's height; when the ray misses
        // the plane, the aim stays as it was.
        plane.SetNormalAndPosition(Vector3.up, transform.localPosition);

        if (plane.Raycast(ray, out distance))
        {
            Vector3 target = ray.GetPoint(distance);
            target.y = 1f;
            transform.LookAt(target);
        }
    }

    private void SpownBallet()
    {
            // This cooldown clock advances only while ammo remains, since the method is not called
            // when Spownflag is 0.
            time += Time.deltaTime;
            if (Input.GetMouseButtonDown(0) && time > 0.05)
            {
                GameObject ball = Instantiate(bullet);
                Vector3 force = this.gameObject.transform.forward * this.speed;
                ball.GetComponent<Rigidbody>().AddForce(force);
                ball.transform.position = muzzle.position;
                Spownflag--;
                time = 0;
            }
    }
}
