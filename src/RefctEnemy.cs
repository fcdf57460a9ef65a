/*
 * Each physics step turns the object R toward a random yaw within 45 degrees of the bearing to the
 * player, then casts a ray from the muzzle plus one reflected bounce. When either ray reaches a
 * collider named "Player", it fires a bullet by force, spending one shot from TamaKey. Being
 * struck by an object tagged "Ptama" destroys this enemy.
 */
using UnityEngine;

public class RefctEnemy : MonoBehaviour
{
    public GameObject bullet;
    public Transform muzzle;
    public float speed = 500f;
    public GameObject R;
    public GameObject PlayerPos, EnemyPos;

    public int TamaKey=1;
    public int kosu=1;
    private float RotateTime=0;
    private float rand;
    private float rote,rotate;
    private float Interball=0;
    private bool Key = true,InterKey=true;
    private float x, z;
    private bool Interflag = true;
    private float Inter = 0;

    void Start()
    {

    }
    private void FixedUpdate()
    {
        Houko();
        if (TamaKey == 0)
        {
            Interflag = false;
        }
        // Inter exceeds 0 after any positive deltaTime, so Interflag is restored in the same step
        // and firing is gated only by TamaKey staying above 0.
        if (Interflag == false)
        {
            Inter += Time.deltaTime;
            if (Inter > 0)
            {
                Interflag = true;
                Inter = 0;
            }
        }
       
        if (TamaKey>0 && Interflag==true)
        {
            EnemyBallet();
        }
    }
    void Houko()
    {
        if (Key == true)
        {
            x = PlayerPos.transform.position.x - EnemyPos.transform.position.x;
            z = PlayerPos.transform.position.z - EnemyPos.transform.position.z;
           // Atan2(x, z) is the yaw from +z toward the player, e.g. x=1, z=1 gives 45, so R=90 and
           // L=0; L is always 90 below R, so the range used is L to R.
           float R = Mathf.Atan2(x, z) * Mathf.Rad2Deg + 45 ;
            float L = Mathf.Atan2(x, z) * Mathf.Rad2Deg -45 ;
            if (R < L)
            {
                rand = Random.Range(R, L);
            }
            else if (L < R)
            {
                rand = Random.Range(L, R);
            }
            Key = false;
        }
        if (Key == false)
        {
            // rote moves toward rand at 70 degrees per second, while rotate keeps the last reached
            // target; passing rand snaps rote onto it and sets Key so the next step picks a new
            // target.
            if (rand < rotate)
            {
                rote -= Time.deltaTime * 70;
                if (rote < rand)
                {
                    Key = true;
                    RotateTime = 0;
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
                    RotateTime = 0;
                    rote = rand;
                    rotate = rand;
                }
            }
            if (rand == rotate)
            {
                Key = true;
                RotateTime = 0;
                rotate = rand;
            }
            this.R.transform.rotation = Quaternion.Euler(0, rote, 0);
        }
    }
    void EnemyBallet()
    {
        // The ray starts at height 1 rather than the muzzle's own height.
        Ray ray = new Ray(new Vector3(muzzle.position.x, 1, muzzle.position.z),muzzle.forward);
        RaycastHit hit;
        var isHit = Physics.Raycast(ray, out hit, 100.0F);
        var hitPosition = hit.point;
        var normal = hit.normal;
        var inVec = ray.direction;
        // Mirrors the incoming direction about the surface normal, e.g. direction (0,0,1) against
        // normal (0,0,-1) gives (0,0,-1).
        var refVec = 2.0f * normal * Vector3.Dot(normal, -inVec) + inVec;
        var refRay = new Ray(hitPosition, refVec);
        RaycastHit hit2;
        var isHit2 = Physics.Raycast(refRay, out hit2, 100.0f);
  
        // A ray that hit nothing has no point to bounce from, so the reflection counts only after a
        // hit.
        if (isHit)
        {
            // A ray that misses leaves its collider null, so each is checked before reading the
            // name.
            if ((hit.collider != null && hit.collider.name == "Player") || (hit2.collider != null && hit2.collider.name == "Player"))
            {
                if (InterKey == true)
                {
                    GameObject ball = Instantiate(bullet);
                    Vector3 force = muzzle.forward * speed;
                    ball.GetComponent<Rigidbody>().AddForce(force);
                    ball.transform.position = muzzle.position;
                    TamaKey -= 1;
                    Interball = 0;
                    //ボール生成までの間隔をリセットする処理
                    InterKey = false;
                }
                // The gap grows only in steps where the player stays in line; firing reopens once
                // it passes 0.1 seconds.
                Interball += Time.deltaTime; //1フレームの時間を足していく
                if (Interball > 0.1f)
                {
                    InterKey = true;
                }
            }
        }
        // Debug lines last 0.1 seconds; the blue one traces the reflected path.
        Debug.DrawRay(refRay.origin, refVec * 100.0f, Color.blue, 0.1f, false);
        Debug.DrawRay(ray.origin, ray.direction * 10.0f, Color.red, 0.1f, false);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ptama")
        {
            Destroy(gameObject);
        }
    }
}
