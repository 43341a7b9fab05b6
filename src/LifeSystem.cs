using UnityEngine;
using UnityEngine.UI;

public class LifeSystem : MonoBehaviour
{
    public int Life;
    public int MaxLife; //the max life that the entity can get
    public GameObject[] DeathParticles; //Particles that activate OnDeath()
    public Slider HPSlider;
    public GameObject[] Drops;
    public int DropMin; //the minimum amount of things that will be spawned
    public int DropMax = 3; //the maximum amount of things that will be spawned

    //Updates the slider at the beginning
    private void Start()
    {
        UpdateSlider();
    }

    //Basically Removes health
    public void Remove(int Amount)
    {
        // Death runs before the slider update, so a dying enemy's slider is refreshed after
        // Destroy is requested, which still takes effect only at frame end. The hit that drops Life
        // to zero or below triggers Death; later hits on what is already dead do nothing.
        if (Life <= 0)
        {
            return;
        }
        Life -= Amount;
        if (Life <= 0)
        {
            Death();
        }
        UpdateSlider();

        //Vibrate if the object tag is player
        if (tag == "Player" && GameManager.instance.Vibration == true)
        {
            Handheld.Vibrate();
        }
    }

    //Adds health
    public void Add(int Amount)
    {
        Life += Amount;
        if (Life > MaxLife)
        {
            Life = MaxLife;
        }
        UpdateSlider();
    }

    //VOID DEATH
    //Happens when life = 0
    public void Death()
    {
        //If you can see the particles and have the object with this script
        if(GameManager.instance.Particles == true && DeathParticles.Length > 0)
        {
            for (int i = 0; i < DeathParticles.Length; i++)
            {
                if (tag == "Enemy")
                {
                    // Enemies place particles and drops at their EnemyMovement sprite rather than
                    // at their own transform.
                    Instantiate(DeathParticles[i], GetComponent<EnemyMovement>().Sprite.transform.position, GetComponent<EnemyMovement>().Sprite.transform.rotation);
                }
                else
                {
                    Instantiate(DeathParticles[i], transform.position, transform.rotation);
                }
            }
        }
        //It the object has drops (onDeath)
        if (Drops.Length > 0)
        {
            //A random number between Dropmin and DropMax
            int Amount = Random.Range(DropMin, DropMax + 1);
            //If it is an enemy
            if(tag == "Enemy")
            {
                for (int i = 0; i < Amount; i++)
                {
                    //get the enemy's position and drop randomly a item.
                    Instantiate(Drops[Random.Range(0, Drops.Length)], GetComponent<EnemyMovement>().Sprite.transform.position + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0), Quaternion.identity);
                }
            }
            //Same thing for boss
            if (tag == "Boss")
            {
                for (int i = 0; i < Amount; i++)
                {
                    Instantiate(Drops[Random.Range(0, Drops.Length)], transform.position + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0), Quaternion.identity);
                }
            }
        }
        //If it is an enemy
        if (tag == "Enemy")
        {
            GameManager.instance.AddScore(GetComponent<Enemy>().ScoreValue);
            Destroy(gameObject);
        }
        //If it is a boss
        if (tag == "Boss")
        {
            // A boss kill resumes spawning and the wave counter.
            GameManager.instance.AllowSpawners(true);
            GameManager.instance.Waves.Active = true;
            Destroy(gameObject);
            GameManager.instance.AddScore(GetComponent<Enemy>().ScoreValue);
        }
        //If it is the player, tell the game to
        if (tag == "Player")
        {
            GameManager.instance.Death();
            AudioManager.Instance.PlaySound("Death_0");
        }

        //Play one of 4 random explosion sounds
        int _randomExplosion = Random.Range(0, 4);
        AudioManager.Instance.PlaySound("Explosion_" + _randomExplosion);
    }

    public void UpdateSlider()
    {
        HPSlider.value = (float)Life / MaxLife;
        // The bar is hidden at full health and shown whenever Life differs from MaxLife.
        if(Life == MaxLife)
        {
            HPSlider.gameObject.SetActive(false);
        }
        else
        {
            HPSlider.gameObject.SetActive(true);
        }
    }
}
