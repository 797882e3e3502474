// Stand-in for Unity's GameObject: a named holder of components in the scene's hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class GameObject : Object {
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> Components = new List<Component>();
        internal bool Prefab;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        internal bool ActiveInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.ActiveInHierarchy);

        internal bool InScene => transform.parent == null ? !Prefab : transform.parent.gameObject.InScene;

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T GetComponent<T>() {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            Components.Add(component);
            // Awake goes out even on an inactive object, where Unity waits for activation.
            if (InScene) {
                (component as MonoBehaviour)?.Send("Awake");
            }
            return component;
        }
    }
}
