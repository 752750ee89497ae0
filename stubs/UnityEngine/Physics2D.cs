/*
 * Stand-in for the Unity engine's 2D physics, run in the fixed step: bodies fall and move by their
 * velocity, box colliders block them and report collisions, and triggers report overlaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        /// <summary>The body on this object or on the nearest parent.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal Vector2 Min
        {
            // The box here ignores the transform's scale and rotation, while Unity's BoxCollider2D
            // is scaled and rotated with its transform.
            get { return (Vector2)transform.position + offset - Size * 0.5f; }
        }

        internal Vector2 Max
        {
            get { return (Vector2)transform.position + offset + Size * 0.5f; }
        }

        /// <summary>How far the two boxes overlap on each axis; negative where they are apart.</summary>
        internal Vector2 Overlap(Collider2D other)
        {
            return new Vector2(Math.Min(Max.x, other.Max.x) - Math.Max(Min.x, other.Min.x), Math.Min(Max.y, other.Max.y) - Math.Max(Min.y, other.Min.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        private const float gravity = 9.81f;
        private const float contactDistance = 0.001f;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(Collider2D, Collider2D)> triggering = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders()
        {
            return Engine.Live().SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        internal static void Simulate(float deltaTime)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - gravity * body.gravityScale * deltaTime);
                body.transform.position += (Vector3)(body.velocity * deltaTime);
                foreach (Collider2D own in colliders.Where(c => !c.isTrigger && c.Body == body))
                {
                    foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.Body != body))
                        PushOut(body, own, other);
                }
            }

            HashSet<(Collider2D, Collider2D)> nowTouching = new HashSet<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> nowTriggering = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.Body == null && b.Body == null) || a.Body == b.Body)
                        continue;
                    Vector2 overlap = a.Overlap(b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (overlap.x <= 0 || overlap.y <= 0)
                            continue;
                        nowTriggering.Add((a, b));
                        string message = triggering.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        SendToObject(a.gameObject, message, b);
                        SendToObject(b.gameObject, message, a);
                    }
                    else if (overlap.x >= -contactDistance && overlap.y >= -contactDistance)
                    {
                        nowTouching.Add((a, b));
                        // Only OnCollisionEnter2D is ever sent here, while Unity also sends
                        // OnCollisionStay2D to a pair that stays in contact and OnCollisionExit2D
                        // when they part.
                        if (touching.Contains((a, b)))
                            continue;
                        SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in triggering.Where(p => !nowTriggering.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                SendToObject(a.gameObject, "OnTriggerExit2D", b);
                SendToObject(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = nowTouching;
            triggering = nowTriggering;
        }

        /// <summary>Moves the body out of a blocking collider along the shallower axis, and stops it on that axis.</summary>
        private static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            Vector2 overlap = own.Overlap(other);
            if (overlap.x <= 0 || overlap.y <= 0)
                return;
            Vector2 ownCentre = own.Min + own.Size * 0.5f, otherCentre = other.Min + other.Size * 0.5f;
            if (overlap.x < overlap.y)
            {
                float direction = ownCentre.x < otherCentre.x ? -1 : 1;
                body.transform.position += new Vector3(direction * overlap.x, 0, 0);
                body.velocity = new Vector2(0, body.velocity.y);
            }
            else
            {
                float direction = ownCentre.y < otherCentre.y ? -1 : 1;
                body.transform.position += new Vector3(0, direction * overlap.y, 0);
                body.velocity = new Vector2(body.velocity.x, 0);
            }
        }

        private static void SendToObject(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                // Disabled behaviours get no message here, while Unity sends collision and trigger
                // messages to disabled MonoBehaviours as well.
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Engine.Send(behaviour, message, argument);
            }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c =>
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    return false;
                float dx = point.x - Math.Clamp(point.x, c.Min.x, c.Max.x), dy = point.y - Math.Clamp(point.y, c.Min.y, c.Max.y);
                return dx * dx + dy * dy <= radius * radius;
            });
        }
    }

    public static class LayerMask
    {
        private static readonly string[] names = new string[32];

        /// <summary>The host names the layers, as the project's settings do.</summary>
        public static void SetName(int layer, string layerName)
        {
            names[layer] = layerName;
        }

        public static int NameToLayer(string layerName)
        {
            // Until the host names it, every layer is unnamed, so even Default gives -1 here,
            // while Unity gives 0.
            return Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, layer) => mask | (1 << layer));
        }
    }
}
