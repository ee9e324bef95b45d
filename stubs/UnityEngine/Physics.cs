// Stand-in for the Unity engine's physics: rigid bodies that move by their velocity and turn by their
// angular velocity, and sphere triggers that send OnTriggerEnter when a pair begins to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float maxAngularVelocity = 7;
        /// <summary>
        /// The mode is ignored, so every torque adds as Acceleration, while Unity's Force and
        /// Impulse modes divide by the inertia.
        /// </summary>
        internal Vector3 torque;

        /// <summary>Torque in the body's own axes; at the next physics step (Acceleration) it adds torque x dt to the angular velocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => this.torque = this.torque + transform.rotation * torque;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    static class Physics
    {
        internal const float FixedDelta = 0.02f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            var spheres = new List<SphereCollider>();
            foreach (var g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                var rb = g.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    // There is no gravity here, unlike Unity's default Rigidbody.
                    rb.transform.position = rb.transform.position + rb.velocity * dt;
                    rb.angularVelocity = rb.angularVelocity + rb.torque * dt;
                    rb.torque = Vector3.zero;
                    float speed = rb.angularVelocity.magnitude;
                    if (speed > rb.maxAngularVelocity)
                    {
                        rb.angularVelocity = rb.angularVelocity * (rb.maxAngularVelocity / speed);
                        speed = rb.maxAngularVelocity;
                    }
                    if (speed > 0)
                        rb.transform.rotation = Quaternion.AngleAxis(speed * dt * 180 / System.Math.PI, rb.angularVelocity) * rb.transform.rotation;
                }
                spheres.AddRange(g.components.FindAll(c => c is SphereCollider).ConvertAll(c => (SphereCollider)c));
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (!(a.isTrigger || b.isTrigger) || (a.GetComponentInParent<Rigidbody>() == null && b.GetComponentInParent<Rigidbody>() == null)) continue;
                    // The radius is not scaled by the transform, unlike Unity.
                    if ((Center(a) - Center(b)).magnitude > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Engine.Trigger(a, b);
                    Engine.Trigger(b, a);
                }
            touching = now;
        }

        static Vector3 Center(SphereCollider c) => c.transform.position + c.transform.rotation * c.center;
    }
}
