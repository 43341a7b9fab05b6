using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int ScoreValue; //the score the player gets for killing it
    public int Damage; //the life the player loses when touching it

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player loses life here; this code leaves the enemy as it is.
        if (other.tag == "Player")
        {
            other.GetComponent<LifeSystem>().Remove(Damage);
        }
    }
}
