using UnityEngine;
using UnityEngine.UI;

public class Waves : MonoBehaviour {
    public float WaveTime, WaveTimeIncreasePerWave, CurrentTime;
    public Spawner EnemiesSpawner, BossSpawner;
    public bool Active; // Used to disable the waves, just call WaveScript.Active = false to use on bosses
    public GameManager GameManager;
	
	// Update is called once per frame
	void Update () {
        if (!Active)
        {
            return;
        }
		CurrentTime += Time.deltaTime;
        // After WaveTime seconds: one boss spawns, the next wave lasts WaveTimeIncreasePerWave
        // longer, spawners stop, and this script idles until Active is set true. For example, 30 s
        // plus 10 makes the next wave 40 s.
        if (CurrentTime >= WaveTime)
        {
            CurrentTime = 0;
            BossSpawner.InstantSpawn();
            WaveTime += WaveTimeIncreasePerWave;
            GameManager.AllowSpawners(false);
            Active = false;
        }
	}
}
