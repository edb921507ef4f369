// Stand-in for the Unity engine's physics: bodies that move under forces and gravity, colliders as
// world-space axis-aligned boxes, and the enter messages when two colliders start to touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        internal Vector3 force, torque;

        public void AddForce(Vector3 added) => force += added;

        public void AddTorque(Vector3 added) => torque += added;

        /// <summary>
        /// Setting it either way clears the spin.
        /// </summary>
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set
            {
                angularVelocity = Vector3.zero;
                constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
            }
        }

        internal void Step(float dt)
        {
            if (useGravity)
                velocity += Physics.gravity * dt;
            velocity += force * (dt / mass);
            // Spin never slows here, whereas Unity damps angular velocity by angularDrag, which is
            // 0.05 by default.
            angularVelocity += torque * dt;
            force = torque = Vector3.zero;
            velocity = Freeze(velocity, (int)constraints);
            angularVelocity = Freeze(angularVelocity, (int)constraints >> 3);
            if (velocity != Vector3.zero)
                transform.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0)
                transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
        }

        static Vector3 Freeze(Vector3 v, int flags) =>
            new Vector3((flags & 2) != 0 ? 0 : v.x, (flags & 4) != 0 ? 0 : v.y, (flags & 8) != 0 ? 0 : v.z);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody body => GetComponent<Rigidbody>();

        internal virtual bool Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            // The box stays axis-aligned and ignores the object's rotation and scale here, whereas
            // Unity rotates the box and scales its size by the object's scale.
            var middle = transform.position + center;
            min = middle - size / 2;
            max = middle + size / 2;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            var middle = transform.position + center;
            // The sphere is treated as a cube with side twice the radius, so it can touch things
            // near its corners; Unity tests against the true sphere.
            min = middle - Vector3.one * radius;
            max = middle + Vector3.one * radius;
            return true;
        }
    }

    /// <summary>
    /// Has no shape here, so it never touches anything.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public class Collision
    {
        readonly Collider collider;
        internal Collision(Collider collider) => this.collider = collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        struct Box
        {
            public Collider collider;
            public Vector3 min, max;
        }

        static List<Box> Boxes(int layerMask)
        {
            var boxes = new List<Box>();
            foreach (var gameObject in Engine.objects)
                if (gameObject.activeInHierarchy)
                    foreach (var component in gameObject.components)
                        if (component is Collider collider && collider.enabled && (layerMask & 1 << gameObject.layer) != 0 && collider.Bounds(out var min, out var max))
                            boxes.Add(new Box { collider = collider, min = min, max = max });
            return boxes;
        }

        /// <summary>
        /// Moves the bodies, keeps each body that rests on a solid on its top, and sends the enter
        /// messages for the pairs that started to touch in this step.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var gameObject in Engine.objects.ToArray())
                if (gameObject.activeInHierarchy && gameObject.GetComponent<Rigidbody>() is Rigidbody body)
                    body.Step(dt);
            var boxes = Boxes(~0);
            boxes.Sort((a, b) => a.min.z.CompareTo(b.min.z));
            var touching = new HashSet<(Collider, Collider)>();
            var started = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count && boxes[j].min.z <= boxes[i].max.z; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y)
                        continue;
                    if (a.collider.body == null && b.collider.body == null)
                        continue;
                    var pair = a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider);
                    touching.Add(pair);
                    if (!contacts.Contains(pair))
                        started.Add(pair);
                    if (!a.collider.isTrigger && !b.collider.isTrigger)
                    {
                        Rest(a, b);
                        Rest(b, a);
                    }
                }
            }
            contacts = touching;
            foreach (var (a, b) in started)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToAll(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendToAll(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendToAll(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Engine.SendToAll(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
        }

        static void Rest(Box resting, Box solid)
        {
            var body = resting.collider.body;
            if (body == null || body.transform.position.y <= solid.max.y)
                return;
            body.transform.position += Vector3.up * (solid.max.y - resting.min.y);
            if (body.velocity.y < 0)
                body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var found = new List<Collider>();
            foreach (var box in Boxes(layerMask))
            {
                var nearest = new Vector3(Mathf.Clamp(position.x, box.min.x, box.max.x), Mathf.Clamp(position.y, box.min.y, box.max.y), Mathf.Clamp(position.z, box.min.z, box.max.z));
                if ((nearest - position).magnitude <= radius)
                    found.Add(box.collider);
            }
            return found.ToArray();
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        /// <summary>
        /// Each new name gets the next user layer, from 8 up.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name creates a new layer here, whereas Unity returns -1. Built-in names
            // other than Default, such as "UI", also get a user layer from 8 up here, unlike
            // Unity's fixed built-in numbers.
            if (!layers.TryGetValue(layerName, out int layer))
                layers[layerName] = layer = 7 + layers.Count;
            return layer;
        }
    }
}
