/*
 * Enemy turret that turns R to face the player directly and fires when the muzzle ray's first hit
 * is Player. Each shot spends one TamaKey, and shots come back up to kosu when EnemyBallet bullets
 * reach their hit count. Nothing runs while PlayerPos is unset, and a Ptama hit destroys it.
 */
using UnityEngine;

public class EnemyPLY : MonoBehaviour
{
    public GameObject bullet;
    public Transform muzzle;
    public float speed = 500.0f;
    float RotateTime;
    float rand;
    float rote;
    float rotate;
    bool Key = true;
    public GameObject R;
    public GameObject PlayerPos;
    public int TamaKey = 1;
    float Interball;
    float x;
    float z;
    bool InterKey = true;
    bool Interflag = true;
    float Inter;
    public GameObject EnemyPos;
    public int kosu = 1;
    void Start()
    {
    }

    void FixedUpdate()
    {
        if(PlayerPos!=null)
        { 
            Houko();
            if (TamaKey == 0)
            {
                Interflag = false;
            }
            // Inter passes 0 on the first step that adds positive time, so Interflag comes back
            // within the same call and firing is held back only by TamaKey.
            if (Interflag == false)
            {
                Inter += Time.deltaTime;
                if (Inter > 0)
                {
                    Interflag = true;
                    Inter = 0;
                }
            }
            if (0 < TamaKey && Interflag)
            {
                EnemyBallet();
            }
        }
    }
    void Houko()
    {

        if (Key)
        {
                x = PlayerPos.transform.position.x - EnemyPos.transform.position.x;
                z = PlayerPos.transform.position.z - EnemyPos.transform.position.z;

            // Atan2(x, z) matches Unity's yaw, where 0 faces +z and 90 faces +x. For example, a
            // player 1 unit toward +x gives 90 and a player straight behind gives 180; results lie
            // between -180 and 180.
            rand = Mathf.Atan2(x, z) * Mathf.Rad2Deg;
            
            Key = false;
        }
        if (Key == false)
        {
            // Turning follows the numeric difference at 50 degrees per second, so going from 170
            // to -170 sweeps 340 degrees through 0 rather than crossing 180.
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

    void EnemyBallet()
    {
        Ray ray = new Ray(new Vector3(muzzle.position.x, 1, muzzle.position.z), muzzle.forward);
        Debug.DrawRay(ray.origin, ray.direction * 10, Color.red, 0.1f, false);
        RaycastHit raycastHit;
        if (Physics.Raycast(new Vector3(muzzle.position.x,1,muzzle.position.z), muzzle.forward,out raycastHit))
        {
            if (raycastHit.collider.name == "Player")
            {
                if (InterKey)
                {
                    Vector3 offset = this.muzzle.position + this.muzzle.forward;
                    GameObject ball = Instantiate(bullet, offset, Quaternion.identity);
                    Vector3 force = this.muzzle.forward * this.speed;
                    ball.GetComponent<Rigidbody>().AddForce(force);
                    ball.transform.position = muzzle.position;
                    // Ammo is spent only when a bullet is created; at 0, FixedUpdate stops calling
                    // this method until a refund arrives.
                    TamaKey -= 1;
                    Interball = 0.0f;
                    InterKey = false;
                }
                // After a shot, another one needs over 0.1 s of accumulated time with Player in
                // the ray.
                Interball += Time.deltaTime;
                if (Interball > 0.1f)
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
