using UnityEngine;

/// <summary>
/// Plays the game's sounds by name, each through its own AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public Sound[] Sounds;

    private void Awake()
    {
        Instance = this;

        //Give each sound its own source
        foreach (Sound s in Sounds)
        {
            s.Source = gameObject.AddComponent<AudioSource>();
            s.Source.clip = s.Clip;
            s.Source.volume = s.Volume;
            s.Source.pitch = s.Pitch;
            s.Source.loop = s.Loop;
            s.Source.playOnAwake = s.PlayOnAwake;
            if (s.PlayOnAwake)
            {
                s.Source.Play();
            }
        }
    }

    public void PlaySound(string Name)
    {
        foreach (Sound s in Sounds)
        {
            if (s.Name == Name)
            {
                s.Source.Play();
            }
        }
    }
}
