// Stand-in for Unity's Input: the keys that the host holds.
namespace UnityEngine {
    public static class Input {
        public static bool GetKey(string name) => Engine.Keys.Contains(name);

        public static bool GetKeyDown(string name) => Engine.KeysDown.Contains(name);
    }
}
