// Stand-in for Unity's Canvas: nothing is drawn here.
namespace UnityEngine {
    public class Canvas : Component {
    }
}
