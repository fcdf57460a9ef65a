/*
 * Enemy turret that turns R to random angles within a half-circle facing the player. It fires when
 * the player is reached by the muzzle ray or by either of two mirror bounces of it. Ammo works as
 * in EnemyPLY: each shot spends a TamaKey, refunded by EnemyBallet up to kosu. It turns at 70
 * degrees per second, and a Ptama hit destroys it.
 */
using UnityEngine;

public class Rect2Enemy : MonoBehaviour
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
        Houko();
        if (TamaKey == 0)
        {
            Interflag = false;
        }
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
    void Houko()
    {

        if (Key)
        {
            x = PlayerPos.transform.position.x - EnemyPos.transform.position.x;
            z = PlayerPos.transform.position.z - EnemyPos.transform.position.z;


            // min1 and max1 lie 90 degrees either side of the bearing to the player. For example,
            // a bearing of 30 gives a target anywhere from -60 to 120, so the aim can sweep a full
            // half-circle.
            float min1 = (Mathf.Atan2(x, z) * Mathf.Rad2Deg) + 90;
            float max1 = (Mathf.Atan2(x, z) * Mathf.Rad2Deg) - 90;


            if (min1 < max1)
            {

                rand = Random.Range(min1, max1);

            }
            else if (max1 < min1)
            {
                rand = Random.Range(max1,  min1);
            }
            
            Key = false;
        }
        if (Key == false)
        {
            // As in EnemyPLY, rote moves toward the target by the numeric difference and snaps to
            // it on overshoot, after which a new target is drawn.
            if (rand < rotate)
            {
                rote -= Time.deltaTime * 70;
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
                rote += Time.deltaTime * 70;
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
        RaycastHit raycastHit;
        bool isHit = Physics.Raycast(ray, out raycastHit, 100);
        GameObject hitObject = raycastHit.collider?.gameObject;
        Vector3 hitPoint = raycastHit.point;
        Vector3 hitNormal = raycastHit.normal;
        Vector3 inDirection = ray.direction;
        // This is the mirror reflection d − 2(d·n)n of the ray about the hit normal. For example,
        // d = (0,0,1) striking a wall with n = (0,0,−1) gives (0,0,−1), straight back.
        Vector3 res = 2 * hitNormal * Vector3.Dot(hitNormal, -inDirection) + inDirection;
        float underCos = Vector3.Dot(-ray.direction, res);
        float underAcos = Mathf.Acos(underCos / ray.direction.magnitude * res.magnitude);
        float deg1 = underAcos * Mathf.Rad2Deg;
        // The second leg starts at the first hit point along the reflected direction and, like the
        // first, looks at most 100 units.
        Ray ray2 = new Ray(hitPoint, res);
        RaycastHit raycastHit2;
        bool isHit2 = Physics.Raycast(ray2, out raycastHit2, 100);
        GameObject hitObject2 = raycastHit2.collider?.gameObject;
        Vector3 hitPoint2 = raycastHit2.point;
        Vector3 hitNormal2 = raycastHit2.normal;
        Vector3 inDirection2 = ray2.direction;
        // The same reflection is applied to the second leg to give the third leg's direction.
        Vector3 res2 = 2 * hitNormal2 * Vector3.Dot(hitNormal2, -inDirection2) + inDirection2;
        float underCos2 = Vector3.Dot(-ray2.direction, res2);
        float underAcos2 = Mathf.Acos(underCos2 / ray2.direction.magnitude * res2.magnitude);
        float deg2 = underAcos2 * Mathf.Rad2Deg;
        Ray ray3 = new Ray(hitPoint2, res2);
        RaycastHit raycastHit3;
        bool isHit3 = Physics.Raycast(ray3, out raycastHit3,100);
        // A leg that hit nothing has no point to bounce from, so each bounce counts only after a
        // hit.
        if (isHit)
        {
            // A leg counts only if every earlier leg also hit something. The bullet itself is
            // still pushed straight along muzzle.forward.
            if (raycastHit.collider.name == "Player" || (isHit2 && raycastHit2.collider.name == "Player")
                || (isHit2 && isHit3 && raycastHit3.collider.name == "Player"))
            {
                if (InterKey)
                {
                    GameObject ball = Instantiate(bullet);
                    Vector3 force = this.muzzle.forward * this.speed;
                    ball.GetComponent<Rigidbody>().AddForce(force);
                    ball.transform.position = muzzle.position;
                    // Spends one shot; after it, another needs over 0.1 s of accumulated time with
                    // the player on one of the legs.
                    TamaKey -= 1;
                    Interball = 0.0f;
                    InterKey = false;
                }
                Interball += Time.deltaTime;
                if (Interball > 0.1f)
                {
                    InterKey = true;
                }
            }
        }
        // Debug lines: red is the first leg (10 units), blue the first bounce and green the second
        // (100 units each), each shown for 0.1 s.
        Debug.DrawRay(ray2.origin, res * 100, Color.blue, 0.1f, false);
        Debug.DrawRay(ray3.origin, res2 * 100, Color.green, 0.1f, false);
        Debug.DrawRay(ray.origin, ray.direction * 10, Color.red, 0.1f, false);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ptama")
        {
            Destroy(this.gameObject);
        }
    }
}
