// Stand-in for Unity's WaitForEndOfFrame: a coroutine waits for the frame's end.
namespace UnityEngine {
    public class WaitForEndOfFrame {
    }
}
