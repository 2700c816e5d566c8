// Stand-in for the game engine's player loop, and the few host-side calls that a host program or a
// test uses in the engine's place: run frames, reset, set input, build scenes, register assets and
// read what OnGUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due, rate;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static string sceneToLoad;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        /// <summary>Builds the named scene when the game loads it.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>What the last frame's OnGUI calls drew.</summary>
        public static IReadOnlyList<GUI.Item> Gui => GUI.items;

        /// <summary>The scene's objects, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Scene => scene;

        /// <summary>Takes the object out of the scene and serves it to Resources.Load.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g) TakeOut(g);
        }

        static void TakeOut(GameObject g)
        {
            scene.Remove(g);
            foreach (Transform child in g.transform.children) TakeOut(child.gameObject);
        }

        public static void SetKey(KeyCode key, bool down) => Input.Set(key, down);
        public static void SetMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Step();
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            frame++;
            // Only Start, Update, OnGUI, OnTriggerEnter and invoked methods are called here.
            // Unlike Unity, there is no FixedUpdate or LateUpdate, and time advances by a fixed
            // Time.deltaTime, not the real clock.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            Triggers();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Runs(b)) Call(b, "Update");
            }
            foreach (Coroutine c in routines.ToList())
            {
                if (c.owner.destroyed) routines.Remove(c);
                else if (c.frame < frame && c.until <= Time.time) Resume(c);
            }
            foreach (Invoke i in invokes.ToList())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (i.due <= Time.time && Runs(i.owner))
                {
                    i.due += i.rate;
                    Call(i.owner, i.method);
                }
            }
            foreach (Behaviour c in Live<Behaviour>().Where(c => c is NavMeshAgent || c is Animator || c is Animation)) Tick(c);
            foreach (AsyncOperation load in loads.ToList()) load.Tick();
            foreach (var d in destroys.ToList().Where(d => d.due <= Time.time))
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            GUI.items.Clear();
            GUI.color = Color.white;
            foreach (MonoBehaviour b in Behaviours())
            {
                // OnGUI runs once per frame here; Unity calls it once for each GUI event, such as
                // layout, repaint and input.
                if (b.started && Runs(b)) Call(b, "OnGUI");
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in scene.ToList()) Kill(g);
                Debug.Log("Loaded scene " + name);
                SceneBuilder?.Invoke(name);
            }
            Input.EndFrame();
            Time.time += Time.deltaTime;
        }

        /// <summary>Empties the scene, the assets, the input, the clock and every queue.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToList()) Kill(g);
            scene.Clear();
            assets.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            loads.Clear();
            touching.Clear();
            GUI.items.Clear();
            sceneToLoad = null;
            SceneBuilder = null;
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = 1f / 60f;
            Input.Reset();
            LayerMask.names.Clear();
            Random.source = new System.Random(1);
            Application.isEditor = false;
            Cursor.visible = true;
            GUI.skin = new GUISkin();
            admob.Admob.instance = null;
            Debug.Flush();
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Live<T>() where T : Behaviour =>
            scene.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToList()).Where(Runs);

        static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().ToList();

        static void Tick(Behaviour c)
        {
            float dt = Time.deltaTime;
            if (c is Animator animator)
            {
                animator.stateTime += dt;
            }
            else if (c is Animation animation)
            {
                foreach (AnimationState s in animation)
                {
                    if (s.weight > 0f) s.normalizedTime += dt * s.speed;
                }
            }
            else if (c is NavMeshAgent agent && agent.destination is Vector3 target)
            {
                Transform t = agent.transform;
                Vector3 way = new Vector3(target.x - t.position.x, 0f, target.z - t.position.z);
                float left = way.magnitude;
                // The agent moves straight toward the destination in the xz plane, unlike Unity,
                // which follows a navmesh path around obstacles. Speed is capped at
                // sqrt(2·acceleration·distance) so it slows to arrive: acceleration 8 with 1 unit
                // left caps it at 4.
                Vector3 wanted = way.normalized * Math.Min(agent.speed, Mathf.Sqrt(2f * agent.acceleration * left));
                agent.velocity = Vector3.MoveTowards(agent.velocity, wanted, agent.acceleration * dt);
                if (agent.velocity.sqrMagnitude > 0f) t.rotation = Quaternion.LookRotation(agent.velocity);
                if (left > agent.velocity.magnitude * dt) t.position += agent.velocity * dt;
                else
                {
                    t.position += way;
                    agent.velocity = Vector3.zero;
                }
            }
        }

        // A trigger enter goes to both objects when two colliders begin to overlap and one is a
        // trigger.
        static void Triggers()
        {
            List<Collider> all = Live<Collider>().ToList();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    // Overlap is tested on bounding boxes and only OnTriggerEnter is sent; Unity
                    // also sends OnTriggerStay and OnTriggerExit.
                    if (!a.bounds.Intersects(b.bounds))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Broadcast(a.gameObject, "OnTriggerEnter", b);
                        Broadcast(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            }
        }

        static void Broadcast(GameObject g, string method, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(Runs).ToList()) Call(b, method, arg);
        }

        static void Kill(Object obj)
        {
            if (obj == null) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                scene.Remove(g);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        // Runs a coroutine to its next yield and says when it goes on.
        internal static void Resume(Coroutine c)
        {
            routines.Remove(c);
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return;
            }
            if (more)
            {
                c.frame = frame;
                // Any yielded value other than WaitForSeconds, a Coroutine included, waits one
                // frame here; Unity waits for that coroutine to finish.
                c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
                routines.Add(c);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a script's message, public or not, with or without the argument, and returns what
        // it returns; an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            try
            {
                return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (Exception e)
            {
                Debug.LogError((e.InnerException ?? e).ToString());
                return null;
            }
        }
    }
}
