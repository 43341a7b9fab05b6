// Stand-in for the Unity engine's built-in components and assets: no sound, picture or physics, only
// what the scripts read, and a line printed where a device acts.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class RenderTexture : Object
    {
        public int width, height;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake;

        public void Play()
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("sound " + clip.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) => Console.WriteLine("animator " + gameObject.name + " " + trigger);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 1;

        // The one tagged MainCamera
        public static Camera main => Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);

        // Active and inside the main camera's view
        public bool isVisible
        {
            get
            {
                Camera Cam = Camera.main;
                Vector3 d = transform.position - Cam.transform.position;
                return gameObject.activeInHierarchy && Math.Abs(d.y) <= Cam.orthographicSize && Math.Abs(d.x) <= Cam.orthographicSize * Cam.aspect;
            }
        }
    }

    // Colliders are circles
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.Audio
{
    // Sound.cs names this namespace, where Unity keeps its mixer
    public class AudioMixerGroup : Object
    {
    }
}
