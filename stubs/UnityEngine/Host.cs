// Stand-in for the Unity engine, not Unity's code: the host's part that Unity keeps inside the
// engine. It builds and loads scenes, keeps prefabs out of them, copies prefabs, calls the scripts'
// lifecycle methods by name, runs coroutines and physics steps, sends trigger messages and takes
// input for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each frame lasts this long, scaled by Time.timeScale; one physics step runs in it.
        /// </summary>
        public const float FrameLength = 0.02f;

        internal static readonly List<GameObject> all = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static bool loading;
        private static string pending;
        private static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int after;
        }

        /// <summary>
        /// Adds a scene to the list: build makes its objects and sets their fields.
        /// </summary>
        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Makes an object that stays out of the scene, for Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>
        /// Sets fields by name, private ones too, as the engine does when it loads a scene.
        /// </summary>
        public static void Set(object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                FieldInfo field = null;
                for (Type t = target.GetType(); field == null; t = t.BaseType)
                {
                    field = t.GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                field.SetValue(target, namesAndValues[i + 1]);
            }
        }

        /// <summary>
        /// Presses a KeyCode or a named button for the next frame.
        /// </summary>
        public static void Press(object keyOrButton) => Input.pressed.Add(keyOrButton);

        public static void Axis(string name, float value) => Input.axes[name] = value;

        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.gone && !Root(g).prefab).ToList();

        // The components of type T on the scene's active objects.
        internal static List<T> Components<T>() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        private static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        internal static void LoadLater(string name)
        {
            if (scenes.ContainsKey(name))
            {
                pending = name;
            }
            else
            {
                Debug.Log("Scene '" + name + "' is not in the host's scene list; nothing loads.");
            }
        }

        /// <summary>
        /// Starts a run of the game: the clock at zero, no input, then the first scene.
        /// </summary>
        public static void Run(string firstScene)
        {
            Time.time = 0;
            Time.timeScale = 1;
            Input.pressed.Clear();
            Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            Load(firstScene);
        }

        /// <summary>
        /// Replaces the scene: every field is set first, then all Awakes run.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject g in all)
            {
                g.gone = true;
                g.components.ForEach(c => c.gone = true);
            }
            all.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            loading = true;
            scenes[name]();
            loading = false;
            Time.loadTime = Time.time;
            foreach (GameObject g in Live())
            {
                Wake(g);
            }
            Flush();
        }

        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy || Root(g).prefab)
            {
                return;
            }
            foreach (Component c in g.components.ToList().Where(c => !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake");
            }
        }

        internal static void WakeAll(GameObject g)
        {
            Wake(g);
            g.transform.children.ForEach(t => WakeAll(t.gameObject));
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Starts, a physics step with its trigger messages, Updates, coroutines, then
        /// the objects destroyed by now go and a requested scene loads.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Behaviours().Where(m => !m.started && Runs(m)))
            {
                m.started = true;
                Call(m, "Start");
            }
            if (Time.deltaTime > 0)
            {
                Behaviours().Where(m => m.started).ToList().ForEach(m => Call(m, "FixedUpdate"));
                Physics.Simulate(Time.deltaTime);
                Triggers();
            }
            foreach (MonoBehaviour m in Behaviours().Where(m => m.started))
            {
                if (Runs(m))
                {
                    Call(m, "Update");
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.gone || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (frame > r.after && Time.time >= r.until && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
            Flush();
            Input.pressed.Clear();
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
        }

        private static bool Runs(MonoBehaviour m) => !m.gone && m.enabled && m.gameObject.activeInHierarchy;

        private static List<MonoBehaviour> Behaviours() => Components<MonoBehaviour>().Where(Runs).ToList();

        /// <summary>
        /// Calls a lifecycle method by name, private ones and ones of base classes included. What it
        /// throws is logged and the frame goes on.
        /// </summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        private static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
                return false;
            }
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            r.after = frame;
            return true;
        }

        // Enter, Stay and Exit for each pair of overlapping colliders of which one is a trigger.
        private static void Triggers()
        {
            List<Collider> colliders = Physics.Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Physics.Overlap(a, b))
                    {
                        now.Add((a, b));
                        Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
            {
                if (a && b && a.enabled && b.enabled)
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, message, b));
            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, message, a));
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        // Removes what was destroyed and is due; a GameObject goes with its components and children.
        private static void Flush()
        {
            foreach ((Object obj, float at) in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove((obj, at));
                Remove(obj);
            }
        }

        private static void Remove(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.children.ToList().ForEach(t => Remove(t.gameObject));
                g.components.ForEach(c => c.gone = true);
                g.transform.parent = null;
                all.Remove(g);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.gone = true;
        }

        /// <summary>
        /// Copies the whole hierarchy with every field; references into it point at the copy. The
        /// copy then comes alive.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                    }
                }
            }
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            WakeAll(copy);
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.position = original.transform.position;
            g.transform.rotation = original.transform.rotation;
            g.transform.localScale = original.transform.localScale;
            g.transform.parent = parent;
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            original.transform.children.ForEach(t => Clone(t.gameObject, g.transform, map));
            return g;
        }

        // Lists and arrays are copied, as the engine's serializer does; a renderer gets its own material.
        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object n) ? n : o;
            }
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Map(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            if (value is Material m)
            {
                return new Material { color = m.color };
            }
            return value;
        }
    }
}
