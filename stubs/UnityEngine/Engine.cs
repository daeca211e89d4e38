// The stand-in's frame loop: what Unity's player runs for each frame. Not a Unity API; the console player drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame moves real time on by exactly this step and, at time scale 1, runs exactly
        /// one fixed step; in Unity frame time varies, so deltaTime changes and a frame may run
        /// zero or several fixed steps.
        /// </summary>
        public const float step = 0.02f;

        internal class Call { public MonoBehaviour target; public string method; public double due; }

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Call> invokes = new List<Call>();
        internal static List<Object> destroys = new List<Object>();
        internal static string levelToLoad;
        internal static double gameTime;
        static double owed;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void LoadLevel(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Remove(go);
            Application.scenes[name]();
        }

        // A tap at a screen point: the button goes down on this frame and up on the next.
        public static void Tap(Vector3 point)
        {
            Input.mousePosition = point;
            Input.down = true;
            Frame();
            Input.down = false;
            Input.up = true;
            Frame();
            Input.up = false;
        }

        public static void Frame()
        {
            Time.realtimeSinceStartup += step;
            foreach (MonoBehaviour b in behaviours.ToArray()) Deliver(b, null);
            owed += step * Time.timeScale;
            while (owed >= step - 1e-6)
            {
                owed -= step;
                gameTime += step;
                Time.deltaTime = step;
                foreach (MonoBehaviour b in behaviours.ToArray()) Deliver(b, "FixedUpdate");
                Triggers();
                RunInvokes();
            }
            Time.deltaTime = step * Time.timeScale;
            foreach (MonoBehaviour b in behaviours.ToArray()) Deliver(b, "Update");
            foreach (Object o in destroys.ToArray())
                if (o is GameObject) Remove((GameObject)o);
                else if (o is Component) { ((Component)o).destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); behaviours.Remove(o as MonoBehaviour); }
            destroys.Clear();
            if (levelToLoad != null) { string name = levelToLoad; levelToLoad = null; LoadLevel(name); }
        }

        // Starts the behaviour if it has not started yet, then sends it the message.
        static void Deliver(MonoBehaviour b, string message)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            if (!b.started) { b.started = true; Send(b, "Start"); }
            if (message != null) Send(b, message);
        }

        public static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is Collider && ((Collider)c).enabled && go.activeInHierarchy) list.Add((Collider)c);
            return list;
        }

        static void Triggers()
        {
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && Physics.Overlap(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                        if (touching.Contains((colliders[i], colliders[j]))) continue;
                        foreach (Component c in colliders[i].gameObject.components.ToArray())
                            if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", colliders[j]);
                        foreach (Component c in colliders[j].gameObject.components.ToArray())
                            if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", colliders[i]);
                    }
            touching = now;
        }

        static void RunInvokes()
        {
            while (true)
            {
                Call next = null;
                foreach (Call c in invokes)
                    if (c.due <= gameTime + 1e-6 && (next == null || c.due < next.due)) next = c;
                if (next == null) return;
                invokes.Remove(next);
                if (!next.target.destroyed) Send(next.target, next.method);
            }
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.SetParentLocal(null);
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; behaviours.Remove(c as MonoBehaviour); }
            objects.Remove(go);
            invokes.RemoveAll(c => c.target.gameObject == go);
        }

        // Calls a message method by name, whatever its access, as Unity does; an exception is logged and play goes on.
        internal static void Send(MonoBehaviour target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(Collider) }, null);
                if (m == null) continue;
                try { m.Invoke(target, args); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
                return;
            }
        }
    }
}
