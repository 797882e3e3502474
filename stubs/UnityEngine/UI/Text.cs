// Stand-in for Unity's UI Text: the host prints what it holds.
namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }
}
