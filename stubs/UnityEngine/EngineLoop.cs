// Stand-in for the Unity engine's player loop: the scene list, scene loading by name, and the frame
// (scene load, Start, Update, coroutines, physics, OnGUI, destroys). The start program drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        /// <summary>The start program's builder for each scene name.</summary>
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string scene, pendingScene;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the component's method of that name, if it has one, as the engine sends its messages;
        /// an exception is logged and the frame goes on.</summary>
        internal static bool Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                method = methods[(type, message)] = type.GetMethods(all)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { args.FirstOrDefault() });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception: " + e.InnerException);
            }
            return true;
        }

        /// <summary>Sends the message to every component of every object, as the engine does with OnApplicationPause
        /// and OnApplicationQuit.</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (Component c in objects.ToList().SelectMany(o => o.components.ToList()))
            {
                Send(c, message, args);
            }
        }

        static List<MonoBehaviour> Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Frame()
        {
            if (pendingScene != null)
            {
                objects.Where(o => !Root(o).kept).ToList().ForEach(DestroyNow);
                scene = pendingScene;
                pendingScene = null;
                scenes[scene]();
            }
            List<MonoBehaviour> fresh;
            while ((fresh = Active().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Active())
            {
                if (b.started && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }
            foreach (MonoBehaviour b in Active())
            {
                try
                {
                    b.RunCoroutines();
                }
                catch (Exception e)
                {
                    Debug.Log("Exception: " + e);
                }
            }
            Physics2D.Step();
            Active().ForEach(b => Send(b, "OnGUI"));
            destroying.ToList().ForEach(DestroyNow);
            destroying.Clear();
        }

        /// <summary>Takes the object and its children out of the scene: a template that runs only as a copy.</summary>
        internal static GameObject Prefab(GameObject o)
        {
            o.transform.children.ForEach(c => Prefab(c.gameObject));
            objects.Remove(o);
            return o;
        }

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        static void DestroyNow(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.transform.children.ToList().ForEach(c => DestroyNow(c.gameObject));
            o.transform.SetParent(null);
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }
    }
}
