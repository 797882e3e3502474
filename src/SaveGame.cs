using UnityEngine;

/// <summary>
/// The best win streak, kept in PlayerPrefs so that it outlasts a run; Instance loads it on first
/// use.
/// </summary>
public class SaveGame {
    protected static SaveGame instance;

    public int Best;

    public static SaveGame Instance {
        get {
            if (instance == null) {
                instance = new SaveGame();
                instance.Best = PlayerPrefs.GetInt("Best");
            }
            return instance;
        }
    }

    public static void Save() {
        PlayerPrefs.SetInt("Best", Instance.Best);
        PlayerPrefs.Save();
    }
}
