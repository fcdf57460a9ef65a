/*
 * Player bullet that counts its hits and, once the count reaches Haneru, gives one shot back to
 * the Nosuru on the object named R and then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ballet : MonoBehaviour
{
    private int des;
    GameObject obj;
    public int Haneru = 2;
    void Start()
    {
        obj = GameObject.Find("R");
    }

    private void FixedUpdate()
    {
        obj = GameObject.Find("R");
        if(obj!=null)
        {
            Nosuru nosuru = obj.GetComponent<Nosuru>();
            // The refund is capped at 5, which is Nosuru's default Spownflag, so refunds never
            // push the shooter above a full load.
            if (des >= Haneru && nosuru != null && nosuru.Spownflag < 5)
            {
                nosuru.Spownflag++;
            }
        }
        if (des >= Haneru)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Walls and tama hits add one each, while chara, p and MU end the bullet at once. With
        // Haneru at 2, the bullet survives one wall bounce and dies on the second.
        if (collision.gameObject.tag == "kabe")
        {
            des++;
        }
        if (collision.gameObject.tag == "chara")
        {
            des = Haneru;
        }
        if (collision.gameObject.tag == "tama")
        {
            des++;
        }
        if (collision.gameObject.tag == "p")
        {
            des = Haneru;
        }
        if (collision.gameObject.tag == "MU")
        {
            des = Haneru;
        }
    }
}
