// Stand-in for Unity's Random.
namespace UnityEngine {
    public static class Random {
        private static System.Random Source = new System.Random();

        /// <summary>
        /// This seeds System.Random, so a seed repeats a run here, but it gives other numbers than
        /// the same seed gives in Unity.
        /// </summary>
        public static void InitState(int seed) {
            Source = new System.Random(seed);
        }

        public static int Range(int min, int max) => max <= min ? min : Source.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * (float)(Source.Next() / (double)(int.MaxValue - 1));
    }
}
