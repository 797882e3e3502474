// Stand-in for the Unity player, driven by the host: the scenes it registers, the keys it holds, and
// the frames at a fixed step of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Engine {
        public static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
        public static readonly HashSet<string> Keys = new HashSet<string>();
        public static string Scene;
        public static int FrameCount;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> Doomed = new List<Object>();
        internal static HashSet<string> KeysDown = new HashSet<string>();
        private static HashSet<string> KeysBefore = new HashSet<string>();
        private static readonly List<Routine> Routines = new List<Routine>();

        internal static double Now => FrameCount * 0.02;

        internal class Routine {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public double Due;
            public bool EndOfFrame;
        }

        // Outside the scene: no message reaches it, and no search finds it.
        public static GameObject Prefab(string name) {
            return new GameObject(name) { Prefab = true };
        }

        // A key let go between frames: pressed again on the next line, it goes down anew.
        public static void Release(string key) {
            Keys.Remove(key);
            KeysBefore.Remove(key);
        }

        internal static List<GameObject> Live() {
            return Objects.Where(o => o.InScene && o.ActiveInHierarchy).ToList();
        }

        /// <summary>
        /// Each call runs exactly one fixed step, where Unity may run FixedUpdate zero or several
        /// times in a frame.
        /// </summary>
        public static void Frame() {
            FrameCount++;
            KeysDown = new HashSet<string>(Keys.Except(KeysBefore));
            KeysBefore = new HashSet<string>(Keys);
            List<MonoBehaviour> fresh;
            // Behaviours made by a Start are started in the same frame.
            while ((fresh = Behaviours().Where(b => !b.Started).ToList()).Count > 0) {
                foreach (MonoBehaviour behaviour in fresh) {
                    behaviour.Started = true;
                    behaviour.Send("Start");
                }
            }
            Send("FixedUpdate");
            Physics.Step();
            Send("Update");
            RunRoutines(false);
            Send("LateUpdate");
            RunRoutines(true);
            foreach (Object doomed in Doomed.ToList()) {
                Remove(doomed);
            }
            Doomed.Clear();
        }

        internal static void Load(int index) {
            foreach (GameObject o in Objects.ToList()) {
                Remove(o);
            }
            Doomed.Clear();
            Routines.Clear();
            Scene = Scenes[index].Name;
            Scenes[index].Build();
        }

        internal static void Resume(Routine routine) {
            try {
                if (!routine.Body.MoveNext()) {
                    return;
                }
            }
            catch (Exception e) {
                Console.WriteLine(e);
                return;
            }
            object wait = routine.Body.Current;
            routine.Frame = FrameCount;
            // Any other yielded value, such as a nested IEnumerator, only waits one frame here,
            // whereas Unity would run it.
            routine.Due = Now + ((wait as WaitForSeconds)?.Seconds ?? 0);
            routine.EndOfFrame = wait is WaitForEndOfFrame;
            Routines.Add(routine);
        }

        private static List<MonoBehaviour> Behaviours() {
            return Live().SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
        }

        private static void Send(string message) {
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.Started) {
                    behaviour.Send(message);
                }
            }
        }

        // A destroyed behaviour's coroutines stop; no other resumes in the phase it yielded in.
        private static void RunRoutines(bool endOfFrame) {
            foreach (Routine routine in Routines.ToList()) {
                // Only a destroyed owner ends its coroutines here; Unity also stops them when the
                // owner's object is deactivated.
                if (routine.Owner == null) {
                    Routines.Remove(routine);
                }
                else if (routine.EndOfFrame == endOfFrame && (endOfFrame || routine.Frame < FrameCount && Now >= routine.Due - 1e-6)) {
                    Routines.Remove(routine);
                    Resume(routine);
                }
            }
        }

        /// <summary>
        /// No OnDestroy message is sent here, unlike Unity.
        /// </summary>
        private static void Remove(Object doomed) {
            doomed.Destroyed = true;
            if (doomed is GameObject o) {
                Objects.Remove(o);
                o.transform.Destroyed = true;
                o.transform.parent = null;
                foreach (Component component in o.Components) {
                    component.Destroyed = true;
                }
                foreach (Transform child in o.transform.Children.ToList()) {
                    Remove(child.gameObject);
                }
            }
            else if (doomed is Component component) {
                component.gameObject.Components.Remove(component);
            }
        }
    }
}
