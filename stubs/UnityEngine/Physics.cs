// Stand-in for Unity's physics, kept plain: rigidbodies move by their velocity (forces with mass
// and drag, no gravity, no collision response), colliders are boxes in world space, and after each
// fixed step overlapping pairs where one side is a trigger get OnTriggerEnter/Stay/Exit; a ray
// runs along z and hits the nearest box it passes through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1;
        public float drag;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void MovePosition(Vector3 position) { transform.position = position; }

        /// <summary>A force over one fixed step: the velocity changes by force / mass * step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 Size { get; }

        /// <summary>The axis-aligned box in world space (rotation is left out).</summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(Size, scale) / 2;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            min = transform.position - half;
            max = transform.position + half;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size { get { return size; } }
    }

    /// <summary>Upright capsule: its box is the diameter wide and the height tall.</summary>
    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
    }

    public struct JointMotor
    {
        public float targetVelocity;
    }

    /// <summary>Keeps its motor; the finger's turning is left to the scene.</summary>
    public sealed class HingeJoint : Component
    {
        public JointMotor motor;
    }

    public class Collider2D : Component { }

    /// <summary>Every ray here runs along +z, so only its origin is kept.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>A ray along +z from the camera: the nearest enabled box in front that holds its x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Vector3 o = ray.origin;
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled || col.destroyed) continue;
                    col.WorldBox(out Vector3 min, out Vector3 max);
                    if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z) continue;
                    float z = Math.Max(min.z, o.z);
                    if (hitInfo.collider == null || z < hitInfo.point.z)
                        hitInfo = new RaycastHit { collider = col, point = new Vector3(o.x, o.y, z) };
                }
            }
            return hitInfo.collider != null;
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching.Clear(); }

        internal static void Step(float dt)
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody rb && !rb.isKinematic && !rb.destroyed)
                    {
                        rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * dt);
                        rb.position += rb.velocity * dt;
                    }
                    if (c is Collider col && col.enabled && !col.destroyed) colliders.Add(col);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            var boxes = new (Vector3 min, Vector3 max)[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) colliders[i].WorldBox(out boxes[i].min, out boxes[i].max);
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (boxes[i].min.x > boxes[j].max.x || boxes[j].min.x > boxes[i].max.x) continue;
                    if (boxes[i].min.y > boxes[j].max.y || boxes[j].min.y > boxes[i].max.y) continue;
                    if (boxes[i].min.z > boxes[j].max.z || boxes[j].min.z > boxes[i].max.z) continue;
                    now.Add((a, b));
                    Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Send(pair.Item1, pair.Item2, "OnTriggerExit");
            touching = now;
        }

        /// <summary>Both objects hear of it; disabled scripts too, as in Unity.</summary>
        static void Send(Collider a, Collider b, string message)
        {
            foreach (Component c in a.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Engine.Call(mb, message, b);
            foreach (Component c in b.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Engine.Call(mb, message, a);
        }
    }
}
