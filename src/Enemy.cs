/*
 * Enemy turret that, while PlayerPos is set, swings its turret R to a random angle in the player's
 * quadrant and fires when the muzzle ray sees Player. Each physics step first resets the shot
 * allowance tama to TamaKey and subtracts one per child tagged tama; only then does it try to
 * fire. Fired bullets are made children of this object, so those carrying the tama tag hold a slot
 * while they exist. A Ptama hit destroys it.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject bullet;
    public Transform muzzle;
    public float speed = 500.0f;
    float RotateTime;
    float rand;
    float rote;
    float min;
    float max;
    float rotate;
    bool Key = true;
    public GameObject R;
    public GameObject PlayerPos;
    public int TamaKey = 1;
    float Interball;
    bool InterKey = true;
    int tama;
    public Transform EnemyPos;
    public int kosu = 1;
    void Start()
    {
    }
    private void FixedUpdate()
    {
        if(PlayerPos!=null)
        {
            tama = TamaKey;
            ROTATE();
            Eratta();
            if (tama > 0)
            {
                EnemyBallet();
            }
        }
    }
    void Eratta()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "tama")
            {
                tama--;
            }
        }
    }
    void ROTATE()
    {
        if(PlayerPos!=null)
        {
            if (Key)
            {
                // Yaw 0 faces +z and 90 faces +x, so each branch limits the target to the quadrant
                // holding the player; for example, a player at +x and -z gives 90 to 180. If the
                // player is level with this object on either axis, no branch matches and the
                // previous range is reused.
                if(PlayerPos.transform.position.x<gameObject.transform.position.x)
                {
                    if (PlayerPos.transform.position.z > gameObject.transform.position.z)
                    {
                        min = -90;
                        max = -0.1f;
                    }
                    if (PlayerPos.transform.position.z < gameObject.transform.position.z)
                    {
                        min = -90;
                        max = -180;
                    }
                }
                if (PlayerPos.transform.position.x > gameObject.transform.position.x)
                {
                    if (PlayerPos.transform.position.z > gameObject.transform.position.z)
                    {
                        min = 0.1f;
                        max = 90;
                    }
                    if (PlayerPos.transform.position.z < gameObject.transform.position.z)
                    {
                        min = 90;
                        max = 180;
                    }
                }
                rand = Random.Range(min, max);
                Key = false;
            }
            if (Key == false)
            {
                // rote is the shown yaw and rotate is the last reached target. The turn direction
                // comes from comparing the new target with rotate, and rote moves 50 degrees per
                // second until it passes the target, then snaps to it so a new target is drawn.
                // For example, rotate 0 and rand 45 at a 0.02 s step move 1 degree per step,
                // taking about 46 steps.
                if (rand < rotate)
                {
                    rote -= Time.deltaTime * 50;
                    if (rote < rand)
                    {
                        Key = true;
                        RotateTime = 0.0f;
                        rote = rand;
                        rotate = rand;
                    }
                }
                if (rand > rotate)
                {
                    rote += Time.deltaTime * 50;
                    if (rote > rand)
                    {
                        Key = true;
                        RotateTime = 0.0f;
                        rote = rand;
                        rotate = rand;
                    }
                }
                if (rand == rotate)
                {
                    Key = true;
                    RotateTime = 0.0f;
                    rotate = rand;
                }
                R.transform.rotation = Quaternion.Euler(0, rote, 0);
            }
        }
    }
    void EnemyBallet()
    {
        Ray ray = new Ray(new Vector3(muzzle.position.x, 1, muzzle.position.z), muzzle.forward);
        Debug.DrawRay(ray.origin, ray.direction * 10, Color.red, 0.1f, false);
        RaycastHit raycastHit;
        // Only the first collider along the ray counts, so anything in front of Player blocks the
        // shot; the ray origin is held at height 1.
        if (Physics.Raycast(new Vector3(muzzle.position.x,1,muzzle.position.z), muzzle.forward,out raycastHit))
        {
            if (raycastHit.collider.name == "Player")
            {
                if (InterKey)
                {
                    GameObject ball = Instantiate(bullet);
                    Vector3 force = this.muzzle.forward * this.speed;
                    ball.GetComponent<Rigidbody>().AddForce(force);
                    ball.transform.position = muzzle.position;
                    ball.transform.SetParent(transform);
                    Interball = 0.0f;
                    InterKey = false;
                }
                // Interball advances only while Player is in the ray, so after a shot another one
                // needs over 0.05 s of accumulated sight.
                Interball += Time.deltaTime;
                if(Interball>0.05f)
                {
                    InterKey = true;
                }
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ptama")
        {
            Destroy(this.gameObject);
        }
    }
}
