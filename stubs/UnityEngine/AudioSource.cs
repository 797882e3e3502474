// Stand-in for Unity's AudioSource: nothing is heard here.
namespace UnityEngine {
    public class AudioSource : Component {
        public void Play() {
        }
    }
}
