// Stand-in for Unity's physics as far as the scripts use it: sphere colliders with a trigger flag,
// trigger enter, stay and exit at each fixed step, and Collision with its contact points. Not Unity's
// physics engine: bodies do not move by themselves; the host places them and sends collisions.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>The sphere's radius; its centre is the transform's position.</summary>
        public float radius = 0.5f;
        public bool enabled = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        internal static void Step(IEnumerable<GameObject> objects)
        {
            var colliders = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) now.Add((a, b));
                }
            foreach (var pair in now)
            {
                if (!Alive(pair.Item1) || !Alive(pair.Item2)) continue;
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2)) Tell(pair, "OnTriggerExit");
            touching = new HashSet<(Collider, Collider)>(now.Where(p => Alive(p.Item1) && Alive(p.Item2)));
        }

        static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            Host.Send(pair.a.gameObject, message, pair.b);
            if (Alive(pair.a) && Alive(pair.b)) Host.Send(pair.b.gameObject, message, pair.a);
        }
    }
}
