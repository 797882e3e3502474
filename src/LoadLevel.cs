using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{ // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    /// <summary>
    /// LevelNum is a build index, not a scene name.
    /// </summary>
    public void LoadNextLevel(int LevelNum) {
        SceneManager.LoadScene(LevelNum);
    }
}
