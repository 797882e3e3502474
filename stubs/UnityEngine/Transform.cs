// Stand-in for Unity's Transform: position, rotation and the hierarchy; children follow their
// parent's position.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        /// <summary>
        /// This is a plain field, so setting it neither turns nor moves any child, unlike Unity,
        /// where rotating a parent carries its children with it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> Children = new List<Transform>();
        protected Vector3 Position;
        protected Transform Parent;

        public Vector3 position {
            get { return Position; }
            set {
                Vector3 move = value - Position;
                Position = value;
                // Each child moves by the same offset through its own setter, so grandchildren
                // follow as well; the parent's rotation plays no part in this.
                foreach (Transform child in Children) {
                    child.position += move;
                }
            }
        }

        public Transform parent {
            get { return Parent; }
            set {
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
            }
        }

        public int childCount => Children.Count;

        public Transform GetChild(int index) {
            return Children[index];
        }

        public void LookAt(Vector3 point, Vector3 up) {
            rotation = Quaternion.LookRotation(point - Position, up);
        }
    }
}
