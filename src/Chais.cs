/*
 * Homes the Rigidbody on Player: Update steers the velocity each frame, and FixedUpdate moves the
 * body by it.
 */
using UnityEngine;

public class Chais : MonoBehaviour
{
    GameObject p;
    private Rigidbody rigid;
    Vector3 velocity;
    Vector3 position;
    public Vector3 acceleration;
    private float period = 1.5f;
    void Awake()
    {
        position = transform.position;
        rigid = GetComponent<Rigidbody>();
        p = GameObject.Find("Player");
    }
    void Update()
    {
        if(p!=null)
        {
            acceleration = Vector3.zero;
            Vector3 vec = p.transform.position - this.transform.position;
            // From s = v·t + a·t²/2, this is the acceleration that reaches the player in period
            // seconds. For example, a player 3 units ahead, starting at rest, with period 1.5
            // gives 6/2.25 ≈ 2.67, below the cap of 10.
            acceleration += (vec - velocity * period) * 2 / (period * period);
            if (acceleration.magnitude > 10)
            {
                acceleration = acceleration.normalized * 10;
            }
            period -= Time.deltaTime;
            velocity += acceleration * Time.deltaTime;
        }
    }
    private void FixedUpdate()
    {
        rigid.MovePosition(transform.position + velocity * Time.deltaTime);
    }
}
