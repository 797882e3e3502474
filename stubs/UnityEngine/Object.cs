// Stand-in for Unity's UnityEngine.Object: Instantiate, deferred Destroy, FindObject(s)OfType, and
// Unity's equality, under which a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool Destroyed;

        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.Destroyed;
            bool bNull = b is null || b.Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static void Destroy(Object obj) {
            if (!(obj is null)) {
                Engine.Doomed.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Live().SelectMany(o => o.Components).OfType<T>().ToArray();
        }

        /// <summary>
        /// The copy is placed at the parent's position plus the original's, ignoring the parent's
        /// rotation and scale, which Unity's Instantiate with a parent would apply.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            copy.transform.parent = parent;
            copy.transform.position = parent.position + source.transform.position;
            if (copy.InScene) {
                foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>()) {
                    behaviour.Send("Awake");
                }
            }
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(source.name);
            copies[source] = copy;
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component component in source.Components) {
                Component fresh = (Component)Activator.CreateInstance(component.GetType());
                // Arrays and lists keep the fresh instance's own, so copies share none.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    // Unity would clone serialized lists and arrays and also copy private
                    // serialized fields; here only public non-list fields carry over.
                    if (!typeof(IList).IsAssignableFrom(field.FieldType)) {
                        field.SetValue(fresh, field.GetValue(component));
                    }
                }
                fresh.gameObject = copy;
                copy.Components.Add(fresh);
                copies[component] = fresh;
            }
            foreach (Transform child in source.transform.Children) {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}
