// Stand-in for the Unity engine: rigid bodies, sphere colliders, triggers, raycasts and cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, maxAngularVelocity = 7;
        internal Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        public void AddTorque(Vector3 t) { torque += t; }
    }

    // Every collider is a sphere at its object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<T> Active<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject g in Engine.ActiveObjects())
                if (g.GetComponent<T>() is T c)
                    list.Add(c);
            return list;
        }

        static bool Within(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root)
                    return true;
            return false;
        }

        internal static void Step()
        {
            float dt = Engine.FrameTime;
            List<Rigidbody> bodies = Active<Rigidbody>();
            foreach (Rigidbody rb in bodies)
            {
                rb.velocity += rb.force / rb.mass * dt;
                rb.angularVelocity += rb.torque * dt;
                if (rb.angularVelocity.magnitude > rb.maxAngularVelocity)
                    rb.angularVelocity = rb.angularVelocity.normalized * rb.maxAngularVelocity;
                rb.force = rb.torque = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
                rb.transform.rotation = Quaternion.AngleAxisRadians(rb.angularVelocity * dt) * rb.transform.rotation;
            }

            List<Collider> colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
            {
                Collider a = rb.GetComponent<Collider>();
                if (a == null)
                    continue;
                foreach (Collider b in colliders)
                    if (!Within(b.transform, a.transform) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add(a.id < b.id ? (a, b) : (b, a));
            }
            foreach (var pair in now)
                if (!contacts.Contains(pair))
                    Touch(pair.Item1, pair.Item2, true);
            foreach (var pair in contacts)
                if (!now.Contains(pair))
                    Touch(pair.Item1, pair.Item2, false);
            contacts = now;
        }

        static void Touch(Collider a, Collider b, bool enter)
        {
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
            else if (enter)
            {
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }

        // The nearest sphere the ray enters in front of its origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Active<Collider>())
            {
                Vector3 oc = ray.origin - c.transform.position;
                float b = Vector3.Dot(oc, ray.direction);
                float disc = b * b - (Vector3.Dot(oc, oc) - c.radius * c.radius);
                float t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
                if (disc >= 0 && t >= 0 && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.ActiveObjects())
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }

        // Vertical field of view of 60 degrees.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
