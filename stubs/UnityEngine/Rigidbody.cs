// Stand-in for Unity's Rigidbody: what the physics step moves.
namespace UnityEngine {
    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }
}
