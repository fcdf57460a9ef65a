/*
 * Enemy bullet that counts its hits and, once the count reaches Haenru, refunds a shot and
 * destroys itself.
 */
using UnityEngine;

public class EnemyBallet : MonoBehaviour
{
    private int des;
    public int Haenru = 2;
    GameObject[] ene;
    // Use this for initialization
    void Start()
    {
        
    }

    private void FixedUpdate()
    {
        // The refund goes to every object tagged chara that has an EnemyPLY, RefctEnemy or
        // Rect2Enemy, not only to the enemy that fired. Each one is raised by one but never past
        // its kosu.
        ene = GameObject.FindGameObjectsWithTag("chara");
        foreach (GameObject obj in ene)
        {
            EnemyPLY enemy = obj.GetComponent<EnemyPLY>();
            RefctEnemy refect = obj.GetComponent<RefctEnemy>();
            Rect2Enemy rect2 = obj.GetComponent<Rect2Enemy>();
            if (des >= Haenru && enemy != null && enemy.TamaKey < enemy.kosu)
                    {
                        enemy.TamaKey ++;
                    }
            if (des >= Haenru && refect != null && refect.TamaKey < refect.kosu)
            {
                refect.TamaKey++;
            }
            if (des >= Haenru && rect2 != null && rect2.TamaKey < rect2.kosu)
            {
                rect2.TamaKey++;
            }
        }
        if (des >= Haenru)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Walls and Ptama hits add one each, while chara, p and MU finish the bullet at once.
        if (collision.gameObject.tag == "kabe")
        {
            des++;
        }
        if (collision.gameObject.tag == "chara")
        {
            des = Haenru;
        }
        if (collision.gameObject.tag == "Ptama")
        {
            des++;
        }
        if (collision.gameObject.tag == "p")
        {
            des = Haenru;
        }
        if (collision.gameObject.tag == "MU")
        {
            des = Haenru;
        }

    }
}
