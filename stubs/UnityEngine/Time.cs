// Stand-in for Unity's Time: every frame is one fixed step.
namespace UnityEngine {
    public static class Time {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }
}
