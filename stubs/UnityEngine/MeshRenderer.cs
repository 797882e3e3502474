// Stand-in for Unity's MeshRenderer: nothing is drawn here.
namespace UnityEngine {
    public class MeshRenderer : Component {
    }
}
