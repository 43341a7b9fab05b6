using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns a random prefab from Objects at a random X in MinX..MaxX on the fixed Y.
/// </summary>
public class Spawner : MonoBehaviour {
    public string NAME; // Set in editor
    public float Y, MinX, MaxX; // Y is the same for all objects, minX and maxX are used to randomize the X coordinate of each object
    public GameObject[] Objects; // All objects we want to spawn randomly
    public float Delay, DelayDecrease, MinimumDelay; // The delay between spawns, how much the delay decreases per second, and the minimum delay
    public bool Decrease;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Delay shrinks by DelayDecrease per second down to MinimumDelay. For example, 2 s with
        // 0.1 reaches 1 s after 10 s.
        if (Decrease)
        {
            Delay -= DelayDecrease * Time.deltaTime;
            if (Delay < MinimumDelay)
            {
                Delay = MinimumDelay;
            }
        }
    }
    
	/// <summary>
	/// Waits, spawns, then restarts itself, so it loops until stopped. Starting it twice doubles
	/// the rate.
	/// </summary>
	public IEnumerator Spawn ()
    {
        yield return new WaitForSeconds(Delay);
        // Objects must not be empty.
        Instantiate(Objects[Random.Range(0, Objects.Length)], new Vector3(Random.Range(MinX, MaxX), Y, 0), new Quaternion(0, 0, 0, 0));
        StartCoroutine(Spawn());
    }

    public void InstantSpawn ()
    {
        Instantiate(Objects[Random.Range(0, Objects.Length)], new Vector3(Random.Range(MinX, MaxX), Y, 0), new Quaternion(0, 0, 0, 0));
    }
}
