// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, MonoBehaviour
// with its coroutines. Plain C# objects in one scene list that EngineLoop runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        /// <summary>As in the engine, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroyed at the end of the frame; destroying nothing does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // In this stub only a GameObject is queued, and a component passed here is left in
            // place, whereas Unity's Destroy removes just that component.
            if (obj is GameObject o && Alive(o))
            {
                EngineLoop.destroying.Add(o);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject o = target as GameObject ?? ((Component)target).gameObject;
            while (!(o.transform.parent is null))
            {
                o = o.transform.parent.gameObject;
            }
            o.kept = true;
        }

        /// <summary>A copy of the object, its children and its components' public fields, at the original's place;
        /// references to the original's own objects point at the copy's.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Only public fields are copied across, whereas Unity also copies private fields
                // marked SerializeField.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object o && copies.ContainsKey(o))
                    {
                        value = copies[o];
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var newList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            newList.Add(item is Object io && copies.ContainsKey(io) ? copies[io] : item);
                        }
                        value = newList;
                    }
                    field.SetValue(pair.Value, value);
                }
            }
            foreach (Component c in copies.Values.OfType<Component>().ToList())
            {
                EngineLoop.Send(c, "Awake");
            }
            return copy as T;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>The first active object's component of that type in the scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach(Activator.CreateInstance<T>());
            // Awake is sent even to a component added to an inactive object, whereas Unity holds
            // it back until the object is activated.
            EngineLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, object value)
        {
            if (!components.Aggregate(false, (found, c) => EngineLoop.Send(c, methodName, value) | found))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Only a plain name is matched here; Unity's Find also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    /// <summary>Position and scale are kept relative to the parent, so children move with it; rotation is
    /// kept but turns nothing (the scripts only zero it).</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Transform parent { get; private set; }

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent is null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        /// <summary>Keeps the world position and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            localScale = parent is null ? worldScale : Vector3.Unscale(worldScale, parent.lossyScale);
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(IEnumerator routine, float wait)> coroutines = new List<(IEnumerator, float)>();

        /// <summary>Runs to its first yield at once, then on in the frames after Update.</summary>
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Only WaitForSeconds delays a routine. A yielded nested IEnumerator is not run as
                // Unity would run it; it only makes the routine resume next frame.
                coroutines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
            }
        }

        /// <summary>Waits count scaled time.</summary>
        internal void RunCoroutines()
        {
            var running = coroutines.ToList();
            coroutines.Clear();
            foreach (var (routine, wait) in running)
            {
                float left = wait - Time.deltaTime;
                if (left > 1e-5f)
                {
                    coroutines.Add((routine, left));
                }
                else
                {
                    Resume(routine);
                }
            }
        }
    }
}
