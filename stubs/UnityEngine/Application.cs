// Stand-in for Unity's Application: a link is printed, as there is no browser here.
using System;

namespace UnityEngine {
    public static class Application {
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }
}
