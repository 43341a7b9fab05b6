// Stand-in for the Unity engine: objects, components, transforms and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object with its children and components into the running scene
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> Map = new Dictionary<Object, Object>();
            GameObject Copy = Clone(original, parent, Map);
            foreach (KeyValuePair<Object, Object> Pair in Map.Where(p => p.Key is Component))
            {
                // A field that points at a part of the original points at the copy's part
                for (Type t = Pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field not marked NonSerialized is copied, private ones too,
                    // and a list is shared rather than copied; Unity copies only serialized fields
                    // and gives the copy its own lists.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            f.SetValue(Pair.Value, Remap(f.GetValue(Pair.Key), Map));
                        }
                    }
                }
            }
            foreach (KeyValuePair<Object, Object> Pair in Map)
            {
                if (Pair.Value is MonoBehaviour b && b.gameObject.activeInHierarchy)
                {
                    Engine.Awake(b);
                }
            }
            return Copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject Copy = Instantiate(original, null);
            Copy.transform.position = position;
            Copy.transform.rotation = rotation;
            return Copy;
        }

        // Takes effect at the end of the frame
        public static void Destroy(GameObject obj)
        {
            Engine.Doomed.Add(obj);
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> Map)
        {
            // The copy keeps the original's name; Unity adds "(Clone)" to the name of the copied
            // root.
            GameObject Copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            Copy.SetActive(original.activeSelf);
            Copy.transform.parent = parent;
            Map[original] = Copy;
            Map[original.transform] = Copy.transform;
            foreach (Component c in original.Components.Skip(1))
            {
                Map[c] = Copy.Add(c.GetType());
            }
            foreach (Transform Child in original.transform.Children)
            {
                Clone(Child.gameObject, Copy.transform, Map);
            }
            return Copy;
        }

        static object Remap(object Value, Dictionary<Object, Object> Map)
        {
            if (Value is Object o && Map.ContainsKey(o))
            {
                return Map[o];
            }
            if (Value is Object[] Array)
            {
                Object[] Copy = (Object[])Array.Clone();
                for (int i = 0; i < Copy.Length; i++)
                {
                    Copy[i] = (Object)Remap(Copy[i], Map);
                }
                return Copy;
            }
            return Value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> Components = new List<Component>();
        bool Active = true;

        // Joins the running scene; a RectTransform among the types makes it a UI object
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = (Transform)Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                Add(t);
            }
        }

        public bool activeSelf => Active;
        public bool activeInHierarchy => Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also runs OnEnable or OnDisable on the object's
            // behaviours.
            Active = value;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            // No Awake runs here, whereas Unity's AddComponent runs Awake at once on an active
            // object.
            return (T)Add(typeof(T));
        }

        internal Component Add(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            Components.Add(c);
            return c;
        }

        // Finds an active object of the running scene by name
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool Awoken, Started;

        // Runs to the first yield at once, then on from frame to frame
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { Owner = this, Routine = routine };
            if (c.Next())
            {
                Engine.Routines.Add(c);
            }
            return c;
        }

        // Ends only coroutines started by that name, and none is started so
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            Engine.Routines.RemoveAll(c => c.Owner == this);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal float Until;
        internal int Frame;

        internal bool Next()
        {
            if (!Routine.MoveNext())
            {
                return false;
            }
            Until = Time.time + (Routine.Current is WaitForSeconds w ? w.Seconds : 0);
            Frame = Time.frameCount;
            return true;
        }
    }

    // Counts scaled time
    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform Parent;
        [NonSerialized] internal List<Transform> Children = new List<Transform>();

        public Transform parent
        {
            get => Parent;
            // The local position is kept, so the world position shifts; Unity's parent setter
            // keeps the world position instead.
            set
            {
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parent's position is added, not its rotation or scale, which Unity's
            // position also applies.
            get => Parent == null ? localPosition : Parent.position + localPosition;
            set => localPosition = Parent == null ? value : value - Parent.position;
        }

        // Parents' rotations are not composed; a zero quaternion counts as no rotation
        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value.Normalized();
        }

        public Vector3 eulerAngles
        {
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        // Moves along the object's own axes
        public void Translate(Vector3 translation)
        {
            localPosition += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
