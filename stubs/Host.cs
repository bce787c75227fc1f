// Stand-in for the Unity player: it builds the registered scenes, runs frames (Start, FixedUpdate, a box-only
// physics step, Update, Invoke, Destroy, scene loads) and sends the message methods, as ../shared/HOST.md describes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static string scene;
        public static bool quit;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        private static readonly List<(float due, Action run)> invokes = new List<(float, Action)>();
        private static readonly List<(float due, GameObject gone)> doomed = new List<(float, GameObject)>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static string requested;
        private static bool loading;
        private static float time;

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        // the program's start: PlayerPrefs are read again from their file
        public static void Start(string sceneName)
        {
            quit = false;
            held.Clear();
            released.Clear();
            Time.timeScale = 1f;
            PlayerPrefs.Reload();
            LoadNow(sceneName);
        }

        internal static void Load(string sceneName)
        {
            requested = sceneName;
        }

        // one frame; true when it ended by loading a scene
        public static bool Frame()
        {
            foreach (MonoBehaviour behaviour in Take(starting))
                Call(behaviour, "Start");
            // FixedUpdate and the physics step run once per frame here, unlike Unity, which runs
            // them zero or more times per frame on a fixed timestep; both skip them at time scale
            // 0.
            if (Time.timeScale > 0f)
            {
                Behaviours().ForEach(b => Call(b, "FixedUpdate"));
                PhysicsStep();
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            time += Time.deltaTime;
            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-4f).ToList())
            {
                invokes.Remove(invoke);
                invoke.run();
            }
            released.Clear();
            foreach (var gone in doomed.Where(d => d.due <= time + 1e-4f).ToList())
            {
                doomed.Remove(gone);
                Remove(gone.gone);
            }
            if (requested == null)
                return false;
            LoadNow(requested);
            return true;
        }

        public static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            // Awake and OnEnable are called here even for a behaviour on an inactive object,
            // unlike Unity, which waits until the object becomes active.
            if (loading)
            {
                waking.Add(behaviour);
                return;
            }
            Call(behaviour, "Awake");
            Call(behaviour, "OnEnable");
            starting.Add(behaviour);
        }

        internal static void Later(float delay, Action run)
        {
            invokes.Add((time + delay, run));
        }

        internal static void Destroy(GameObject gone, float delay)
        {
            doomed.Add((time + delay, gone));
        }

        internal static void Call(MonoBehaviour behaviour, string method, object argument = null)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] arguments = found?.GetParameters().Length == 1 ? new[] { argument } : null;
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private static void Send(GameObject target, string method, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, method, argument));
        }

        private static List<T> Take<T>(List<T> list)
        {
            List<T> taken = list.ToList();
            list.Clear();
            return taken;
        }

        private static void Remove(GameObject gone)
        {
            // Only OnDisable is sent here, and it goes even to disabled behaviours and inactive
            // objects; Unity sends OnDisable only to enabled, active ones and also sends
            // OnDestroy.
            if (objects.Remove(gone))
                Send(gone, "OnDisable", null);
        }

        private static void LoadNow(string sceneName)
        {
            requested = null;
            objects.ToList().ForEach(Remove);
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            starting.Clear();
            scene = sceneName;
            loading = true;
            builders[sceneName]();
            loading = false;
            Take(waking).ForEach(Wake);
        }

        private static void PhysicsStep()
        {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (Rigidbody2D body in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                Collider2D own = body.GetComponent<Collider2D>();
                body.velocity += new Vector2(0f, -9.81f) * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D other in colliders.Where(c => c != own))
                {
                    bool overlapping = Overlap(own.bounds, other.bounds, out Vector2 push);
                    bool began = overlapping && touching.Add((own, other));
                    // Trigger contacts send only OnTriggerEnter2D here; unlike Unity, no
                    // OnTriggerStay2D or OnTriggerExit2D is ever sent.
                    if (!overlapping && touching.Remove((own, other)) && !other.isTrigger)
                    {
                        Send(body.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = other.gameObject });
                        Send(other.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = body.gameObject });
                    }
                    else if (other.isTrigger && began)
                    {
                        Send(body.gameObject, "OnTriggerEnter2D", other);
                        Send(other.gameObject, "OnTriggerEnter2D", own);
                    }
                    else if (overlapping && !other.isTrigger)
                    {
                        body.transform.position += (Vector3)push;
                        body.velocity = push.x != 0f ? new Vector2(0f, body.velocity.y) : new Vector2(body.velocity.x, 0f);
                        string message = began ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        Send(body.gameObject, message, new Collision2D { gameObject = other.gameObject });
                        Send(other.gameObject, message, new Collision2D { gameObject = body.gameObject });
                    }
                }
            }
        }

        // pushes a out of b along the axis of least overlap
        private static bool Overlap(Bounds a, Bounds b, out Vector2 push)
        {
            Vector2 apart = a.center - b.center;
            float overlapX = (a.size.x + b.size.x) / 2f - Math.Abs(apart.x);
            float overlapY = (a.size.y + b.size.y) / 2f - Math.Abs(apart.y);
            push = overlapX < overlapY ? new Vector2(Math.Sign(apart.x) * overlapX, 0f) : new Vector2(0f, Math.Sign(apart.y) * overlapY);
            return overlapX > 0f && overlapY > 0f;
        }
    }
}
