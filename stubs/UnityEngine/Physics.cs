// Stand-in for Unity's physics: ray casts against the collider cylinders, and a step that moves
// the rigidbodies and rests them on what holds them up.
using System.Linq;

namespace UnityEngine {
    public static class Physics {
        private const float Gravity = 9.81f;

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float length) {
            return Object.FindObjectsOfType<Collider>()
                .Where(c => c.Crosses(origin, direction.normalized, length))
                .Select(c => new RaycastHit { collider = c })
                .ToArray();
        }

        // Coming down onto its top, a body rests on a non-trigger collider that has no body.
        internal static void Step() {
            Collider[] ground = Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null).ToArray();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
                if (body.isKinematic) {
                    continue;
                }
                if (body.useGravity) {
                    body.velocity.y -= Gravity * Time.fixedDeltaTime;
                }
                Collider own = body.GetComponent<Collider>();
                float feet = own.center.y - own.height / 2;
                Vector3 position = body.transform.position + body.velocity * Time.fixedDeltaTime;
                foreach (Collider c in ground) {
                    Vector3 middle = c.Middle;
                    float top = middle.y + c.height / 2;
                    float dx = position.x - middle.x;
                    float dz = position.z - middle.z;
                    if (body.velocity.y <= 0 && position.y + feet <= top && body.transform.position.y + feet >= top - 1e-4f && dx * dx + dz * dz <= c.radius * c.radius) {
                        position.y = top - feet;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = position;
            }
        }
    }
}
