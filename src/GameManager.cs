/*
 * Runs rounds of the game. StartRound clears penguins and tiles, regenerates the field, places
 * EnemiesCount + 1 penguins with number 0 as the human, and starts a chain that sinks one tile per
 * second. Update shows the remaining count. PenguinDied drops dead penguins from the list and ends
 * the round in one of two ways. If the human died, a game-over screen appears after 3 s. If the
 * human is the last penguin left, the win streak grows, the best streak may be saved, and a new
 * round starts after 3 s. The END state stops the sinking chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    [HideInInspector]
    public KdTree<Penguin> Penguins = new KdTree<Penguin>(false);

    /// <summary>
    /// Goes up by one on each win and is compared with the saved best.
    /// </summary>
    public int WinsInARow;

    public Penguin EnemyPrefab;


    [HideInInspector]
    public Field Field;
    public GameObject GameOverScreen;
    public Text PenguinCount;
    protected State CurrentState;
    public Text Position;
    public Text Stats;

    private void Awake() {
        Field = FindObjectOfType<Field>();
        Adcontrol.instance.RequestBanner();
    }

    private void StartRound() {
        CurrentState = State.PLAY;

        Penguins.Clear();
        foreach (Penguin penguin in FindObjectsOfType<Penguin>()) {
            Destroy(penguin.gameObject);
        }

        Field.Clear();
        // The field must exist before PlacePenguins, which picks spawn tiles from Field.Hexagons.
        Field.Generate();
        PlacePenguins();
        StartCoroutine(Drown());
    }

    private void PlacePenguins() {
        // Every penguin comes from EnemyPrefab and is placed 1 unit above a random tile. Only
        // index 0 is flagged as human.
        for(int i = 0; i < MenuManager.instance.EnemiesCount + 1; i++) {
            Penguin p = Instantiate(EnemyPrefab, transform);
            p.transform.position = Field.RandomHexagon(true).transform.position + Vector3.up;
            p.IsHuman = (i == 0);
            p.gameObject.name = "Penguin " + i;
            Penguins.Add(p);
        }
    }

    private void Start() {
        GameOverScreen.SetActive(false);
        UpdateStats();
        Adcontrol.instance.RequestInterstitial();
        StartRound();
    }

    private void UpdateStats() {
        Stats.text = "Wins in a row: " + WinsInARow + "  Best: " + SaveGame.Instance.Best;
    }

    private void Update() {

        Penguins.UpdatePositions();
        PenguinCount.text = Penguins.Count + "";
    }

    /// <summary>
    /// Each run waits 1 s, sinks one tile, and starts itself again while floating tiles remain and
    /// the round is on. The 3-second restart delay is longer than this period, so the old chain has
    /// already seen END and stopped before a new round starts a new chain.
    /// </summary>
    protected IEnumerator Drown() {
        yield return new WaitForSeconds(1);
        Field.DrownRandom();
        if (Field.Hexagons.Count > 0 && CurrentState != State.END) {
            StartCoroutine(Drown());
        }
    }

    public enum State {
        PLAY,
        END
    };

    public void PenguinDied(Penguin penguin) {
        // Every dead penguin is removed, not only the one passed in.
        Penguins.RemoveAll(p => p.CurrentState == Penguin.State.DEAD);
        if (penguin.IsHuman) {
            CurrentState = State.END;
            // The place is taken now: the penguins still standing, plus one.
            int place = Penguins.Count + 1;
            StartCoroutine(CoStartDelayed(3f, () => {
                GameOverScreen.SetActive(true);
                Position.text = "Position: " + place;
                Adcontrol.instance.ShowInterstitial();
                }));
            
        }
        else if(Penguins.Count == 1 && Penguins[0].IsHuman) {
            CurrentState = State.END;
            // Kinematic with no gravity keeps the winner from falling while the next round waits.
            Penguins[0].Rigidbody.isKinematic = true;
            Penguins[0].Rigidbody.useGravity = false;
            WinsInARow++;
            // The best streak is only saved when the current streak exceeds it.
            if(WinsInARow > SaveGame.Instance.Best) {
                SaveGame.Instance.Best = WinsInARow;
                SaveGame.Save();
            }
            UpdateStats();
            StartCoroutine(CoStartDelayed(3f, () => {
                StartRound();
            }));
        }
    }

    private IEnumerator CoStartDelayed(float time, System.Action action) {
        yield return new WaitForSeconds(time);
        action.Invoke();
    }
}
