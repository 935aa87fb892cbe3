// Stand-in for Unity's physics (Collider, BoxCollider, Rigidbody, Collision, Ray, RaycastHit,
// Physics), boxes only: a box is its position plus center, +- size / 2, without rotation. Each fixed
// step moves the non-kinematic bodies by their velocity, then sends the trigger and collision
// messages of the boxes that start or stop overlapping. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>
        /// The force acts for one fixed step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Engine.FixedStep; }
    }

    public class Collision
    {
        public readonly Collider collider;

        internal Collision(Collider other) { collider = other; }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN components here, while Unity's normalizing gives a zero
            // vector.
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static Dictionary<(BoxCollider, BoxCollider), bool> touching = new Dictionary<(BoxCollider, BoxCollider), bool>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);
        }

        /// <summary>
        /// The nearest enabled box within the distance. A box that the ray starts inside is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (BoxCollider box in Boxes())
            {
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis], low = box.min[axis], high = box.max[axis];
                    inside &= from >= low && from <= high;
                    if (step == 0)
                    {
                        if (from < low || from > high) far = -1;
                        continue;
                    }
                    float enter = (low - from) / step, leave = (high - from) / step;
                    near = System.Math.Max(near, System.Math.Min(enter, leave));
                    far = System.Math.Min(far, System.Math.Max(enter, leave));
                }
                if (!inside && near <= far && near <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }

        internal static void Step()
        {
            // No gravity is applied, unlike a Unity Rigidbody, whose useGravity is on by default.
            foreach (Rigidbody body in Engine.Live().Select(go => go.rigidbody).Where(body => body != null && !body.isKinematic))
                body.transform.position += body.velocity * Engine.FixedStep;

            List<BoxCollider> boxes = Boxes();
            var now = new Dictionary<(BoxCollider, BoxCollider), bool>();
            // Any two enabled boxes are tested, with or without a Rigidbody, and overlapping solid
            // boxes are not pushed apart; Unity needs a Rigidbody on one of the pair and separates
            // solid ones.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Enumerable.Range(0, 3).All(axis => boxes[i].min[axis] < boxes[j].max[axis] && boxes[j].min[axis] < boxes[i].max[axis]))
                        now[(boxes[i], boxes[j])] = boxes[i].isTrigger || boxes[j].isTrigger;

            foreach (var pair in now.Where(pair => !touching.ContainsKey(pair.Key)))
            {
                BoxCollider a = pair.Key.Item1, b = pair.Key.Item2;
                if (pair.Value)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            // Only trigger pairs get an exit message: there is no OnCollisionExit and no Stay
            // message, both of which Unity sends.
            foreach (var pair in touching.Where(pair => pair.Value && !now.ContainsKey(pair.Key)))
            {
                BoxCollider a = pair.Key.Item1, b = pair.Key.Item2;
                if (a.destroyed || b.destroyed) continue;
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        internal static void Clear() { touching.Clear(); }

        static List<BoxCollider> Boxes()
        {
            return Engine.Live().SelectMany(go => go.components.OfType<BoxCollider>()).Where(box => box.enabled).ToList();
        }
    }
}
