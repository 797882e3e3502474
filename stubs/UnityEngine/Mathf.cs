// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine {
    public static class Mathf {
        public const float PI = (float)Math.PI;

        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

        public static float Sin(float f) => (float)Math.Sin(f);

        // Values hashed at whole coordinates, blended smoothly.
        public static float PerlinNoise(float x, float y) {
            // Value noise rather than Unity's gradient noise, so the same inputs give other
            // numbers than Unity's.
            int ix = (int)Math.Floor(x);
            int iy = (int)Math.Floor(y);
            float fx = x - ix;
            float fy = y - iy;
            fx = fx * fx * (3 - 2 * fx);
            fy = fy * fy * (3 - 2 * fy);
            float low = Hash(ix, iy) + (Hash(ix + 1, iy) - Hash(ix, iy)) * fx;
            float high = Hash(ix, iy + 1) + (Hash(ix + 1, iy + 1) - Hash(ix, iy + 1)) * fx;
            return low + (high - low) * fy;
        }

        private static float Hash(int x, int y) {
            uint h = unchecked((uint)(x * 374761393 + y * 668265263));
            h = unchecked((h ^ (h >> 13)) * 1274126177);
            return (h ^ (h >> 16)) / (float)uint.MaxValue;
        }
    }
}
