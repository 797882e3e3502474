// Stand-in for Unity's MonoBehaviour: messages found by name, whatever their access, and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    public class MonoBehaviour : Component {
        internal bool Started;

        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(new Engine.Routine { Owner = this, Body = routine });
        }

        // An exception is printed, as Unity logs it, and the frame goes on.
        internal void Send(string message) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e) {
                Console.WriteLine(GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
