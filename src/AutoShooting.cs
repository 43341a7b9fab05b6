using System.Collections;
using UnityEngine;

/// <summary>
/// Fires Bullets[CurrentBullet] every ShootDelay. Bullet 0 is the normal one, the others special.
/// </summary>
public class AutoShooting : MonoBehaviour
{
    public GameObject[] Bullets;
    public int CurrentBullet;
    public float ShootDelay;

    //Starts once Play enables the component
    private void Start()
    {
        StartCoroutine(ShootOneAtATime());
    }

    /// <summary>
    /// Waits, shoots, then restarts itself, as Spawner.Spawn does.
    /// </summary>
    public IEnumerator ShootOneAtATime()
    {
        yield return new WaitForSeconds(ShootDelay);
        Instantiate(Bullets[CurrentBullet], transform.position, Bullets[CurrentBullet].transform.rotation);
        StartCoroutine(ShootOneAtATime());
    }

    //Shoots the special bullet for the given time, shown on the ship's special ammo slider
    public IEnumerator UseSpecialBullet(int Index, float Time)
    {
        CurrentBullet = Index;
        GetComponent<SpaceShip>().SpecialAmmoSlider.maxValue = Time;
        GetComponent<SpaceShip>().SpecialAmmoTime = Time;
        yield return new WaitForSeconds(Time);
        CurrentBullet = 0;
    }
}
