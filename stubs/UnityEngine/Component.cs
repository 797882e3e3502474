// Stand-in for Unity's Component: a part of a GameObject.
namespace UnityEngine {
    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Unlike Unity's, this search also returns components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++) {
                found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }
    }
}
