/*
 * Deals its Damage to the LifeSystem of an object tagged Enemy or Boss that it touches, then
 * destroys itself; it ignores any other contact.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int Damage;

    private void OnTriggerEnter2D(Collider2D other)
    {
        //Hurts enemies and bosses, then disappears
        if (other.tag == "Enemy" || other.tag == "Boss")
        {
            other.GetComponent<LifeSystem>().Remove(Damage);
            Destroy(gameObject);
        }
    }
}
