/*
 * Holds the round settings in a static instance, and GameManager and Field read EnemiesCount and
 * CircleCount from it. Awake keeps the first instance and destroys the game object of any later
 * one. Buttons change the counts within 1 to 100 and refresh the labels, open URLs, or load the
 * "Main" scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    public static MenuManager instance;

    [HideInInspector]
    public int EnemiesCount;
    [HideInInspector]
    public int CircleCount;

    public string RateUsURL;
    public string MoreGamesURL;
    public string ShareText;
    public Sprite[] MoreGamesImage;
    public Text EnemiesCountText;
    public Text CircleCountText;

    public void Awake() {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
        // The int overload excludes its upper bound, giving 5 to 11 enemies and 3 to 5 rings. A
        // duplicate only sets its own fields, not those of instance.
        EnemiesCount = UnityEngine.Random.Range(5, 12);
        CircleCount = UnityEngine.Random.Range(3, 6);
    }

    private void Start() {
        UpdateUI();
    }

    private void Update() {
        
    }

    public void StartGame() {

        SceneManager.LoadScene("Main");
    }

    public void share()
    {
        // The share text is escaped for the mailto body. For example, spaces become %20.
        Application.OpenURL("mailto:?body=" + Uri.EscapeDataString(ShareText));
    }

    public void RateUs() {
        Application.OpenURL(RateUsURL);
    }

    public void MoreGames() {
        Application.OpenURL(MoreGamesURL);
    }

    public void ChangeEnemy(int change) {
        EnemiesCount += change;
        // The value is clamped after adding. For example, 98 + 5 gives 100.
        EnemiesCount = Mathf.Clamp(EnemiesCount, 1, 100);
        UpdateUI();
    }
    public void ChangeSize(int change) {
        CircleCount += change;
        CircleCount = Mathf.Clamp(CircleCount, 1, 100);
        UpdateUI();        
    }

    public void UpdateUI() {
        EnemiesCountText.text = EnemiesCount + "";
        CircleCountText.text = CircleCount + "";
    }
}
