// Stand-in for Unity's WaitForSeconds: a coroutine waits that much simulated time.
namespace UnityEngine {
    public class WaitForSeconds {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) {
            Seconds = seconds;
        }
    }
}
