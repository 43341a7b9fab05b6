// Stand-in for the Unity engine's player loop: frames, trigger contacts, destroys and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>(); // the running scene
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        internal static bool Loading;
        static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();

        // Keeps a prefab template out of the running scene, as Unity keeps assets
        public static GameObject Asset(GameObject o)
        {
            Remove(o);
            return o;
        }

        // Drops the running scene
        public static void Clear()
        {
            Objects.Clear();
            Routines.Clear();
            Doomed.Clear();
            Touching.Clear();
            Loading = false;
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        // One frame of 1/60 s
        public static void Frame()
        {
            Time.frameCount++;
            // Each frame advances exactly 1/60 s times timeScale, where Unity measures real
            // elapsed time.
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            // Awake runs at the first frame an object is active in the scene, where Unity calls it
            // while the object is being created or activated.
            Each(false, Awake);
            Each(true, b =>
            {
                if (!b.Started)
                {
                    b.Started = true;
                    Call(b, "Start");
                }
            });
            Each(true, b => Call(b, "Update"));
            foreach (Coroutine c in Routines.ToArray())
            {
                if (Routines.Contains(c) && Time.frameCount > c.Frame && Time.time >= c.Until - 1e-4f && !c.Next())
                {
                    Routines.Remove(c);
                }
            }
            Each(true, b => Call(b, "LateUpdate"));
            Contacts();
            foreach (GameObject o in Doomed)
            {
                o.transform.parent = null;
                Remove(o);
            }
            Doomed.Clear();
            if (Loading)
            {
                Clear();
                SceneManager.Builder();
            }
        }

        // Once, when the object is first active, even for a disabled behaviour
        internal static void Awake(MonoBehaviour b)
        {
            if (!b.Awoken)
            {
                b.Awoken = true;
                Call(b, "Awake");
            }
        }

        static void Each(bool Enabled, Action<MonoBehaviour> Act)
        {
            foreach (GameObject o in Objects.ToArray())
            {
                foreach (MonoBehaviour b in o.Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (o.activeInHierarchy && (b.enabled || !Enabled))
                    {
                        Act(b);
                    }
                }
            }
        }

        // The lifecycle methods are private: found by name
        static void Call(MonoBehaviour b, string Method, params object[] Args)
        {
            b.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, Args, null);
        }

        // Circles that overlap now and did not at the frame before
        static void Contacts()
        {
            List<Collider2D> Colliders = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> Now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < Colliders.Count; i++)
            {
                for (int j = i + 1; j < Colliders.Count; j++)
                {
                    Collider2D a = Colliders[i], b = Colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two overlapping enabled colliders fire here, tested as circles by
                    // radius. Unity needs a Rigidbody2D and a trigger collider, and uses the
                    // colliders' real shapes.
                    if (d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius) && Now.Add((a, b)) && !Touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            Touching = Now;
        }

        // Unity calls it on disabled behaviours too
        static void Enter(Collider2D Self, Collider2D Other)
        {
            foreach (MonoBehaviour m in Self.gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                Call(m, "OnTriggerEnter2D", Other);
            }
        }

        static void Remove(GameObject o)
        {
            Objects.Remove(o);
            Routines.RemoveAll(c => c.Owner.gameObject == o);
            foreach (Transform Child in o.transform.Children)
            {
                Remove(Child.gameObject);
            }
        }
    }
}
