// Stand-in for Unity's Collider: an upright cylinder, the one shape the game needs.
using System;

namespace UnityEngine {
    /// <summary>
    /// Unity's Collider has no radius, height or center, which subclasses such as CapsuleCollider
    /// carry; this stub makes every collider one upright cylinder.
    /// </summary>
    public class Collider : Component {
        public bool isTrigger;
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 1f;

        internal Vector3 Middle => transform.position + center;

        // The stretch of the ray between top and bottom must overlap the one inside the circle.
        internal bool Crosses(Vector3 origin, Vector3 direction, float length) {
            Vector3 o = origin - Middle;
            float from = 0;
            float to = length;
            if (Math.Abs(direction.y) < 1e-6f) {
                if (Math.Abs(o.y) > height / 2) {
                    return false;
                }
            }
            else {
                float t1 = (-height / 2 - o.y) / direction.y;
                float t2 = (height / 2 - o.y) / direction.y;
                from = Math.Max(from, Math.Min(t1, t2));
                to = Math.Min(to, Math.Max(t1, t2));
            }
            float a = direction.x * direction.x + direction.z * direction.z;
            float b = o.x * direction.x + o.z * direction.z;
            float c = o.x * o.x + o.z * o.z - radius * radius;
            if (a < 1e-6f) {
                return c <= 0 && from <= to;
            }
            float d = b * b - a * c;
            if (d < 0) {
                return false;
            }
            from = Math.Max(from, (-b - (float)Math.Sqrt(d)) / a);
            to = Math.Min(to, (-b + (float)Math.Sqrt(d)) / a);
            return from <= to;
        }
    }
}
