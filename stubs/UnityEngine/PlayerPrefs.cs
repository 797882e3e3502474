// Stand-in for Unity's PlayerPrefs: kept in a small file in the user's data folder, so that they
// outlast a run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        private static Dictionary<string, int> Values;

        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");

        private static Dictionary<string, int> Loaded => Values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Loaded.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) {
            Loaded[key] = value;
        }

        /// <summary>
        /// Only this call writes the file; Unity also writes PlayerPrefs on quitting.
        /// </summary>
        public static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Loaded.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
