/*
 * Holds editable settings for one named clip: volume, pitch, looping and play on awake, plus a
 * hidden Source.
 */
using UnityEngine.Audio;
using UnityEngine;
using System;

[Serializable]
public class Sound
{
    public string Name;
    public AudioClip Clip;

    [Range(0f, 1f)]
    public float Volume = 1;

    [Range(0.1f, 2.1f)]
    public float Pitch = 1;

    public bool Loop = false;
    public bool PlayOnAwake = false;
    [HideInInspector]
    public AudioSource Source;
}
