// Stand-in for Unity's [HideInInspector]: there is no inspector here.
namespace UnityEngine {
    public class HideInInspectorAttribute : System.Attribute {
    }
}
