// Stand-in for the Unity engine: the host's side, a scene and the frame loop that runs it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        const double deltaTime = 0.02;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double at, MonoBehaviour behaviour, string method)> invokes =
            new List<(double, MonoBehaviour, string)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frames;

        /// <summary>Seconds on the engine's clock: the frames run so far times deltaTime.</summary>
        public static double time => frames * deltaTime;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Empties the scene and sets the clock to 0, as loading a new scene does.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            Input.down.Clear();
            Input.up.Clear();
            frames = 0;
        }

        /// <summary>The key counts as pressed in the next frame only.</summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// <summary>The key counts as released in the next frame only.</summary>
        public static void Release(KeyCode key) => Input.up.Add(key);

        /// <summary>One frame: Start, physics and triggers, Update, then the invokes that are due.</summary>
        public static void Step()
        {
            var scene = objects.ToArray();
            var behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var o in scene)
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body != null)
                    o.transform.position += new Vector3((float)(body.velocity.x * deltaTime), (float)(body.velocity.y * deltaTime), 0);
            }
            Triggers(scene);
            foreach (var behaviour in behaviours.Where(b => objects.Contains(b.gameObject)))
                behaviour.Send("Update");
            foreach (var call in invokes.Where(c => c.at <= time + 1e-9).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.behaviour.gameObject))
                    call.behaviour.Send(call.method);
            }
            Input.down.Clear();
            Input.up.Clear();
            frames++;
        }

        static void Triggers(GameObject[] scene)
        {
            var colliders = scene.SelectMany(o => o.components.OfType<Collider2D>()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return System.Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && System.Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(message, pair.b);
            foreach (var behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(message, pair.a);
        }
    }
}
