// Stand-in for Unity's Sprite: nothing is drawn here.
namespace UnityEngine {
    public class Sprite : Object {
    }
}
