// Stand-in for Unity's SceneManager: unloads the scene's objects and builds the scene that the host
// registered under that build index or name.
namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(int buildIndex) {
            Engine.Load(buildIndex);
        }

        public static void LoadScene(string name) {
            Engine.Load(Engine.Scenes.FindIndex(scene => scene.Name == name));
        }
    }
}
