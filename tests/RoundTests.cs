/*
 * Checks rounds from menu to result through typed commands: StartGame builds the Main scene with a
 * hexagonal field and one penguin per enemy plus the human, the menu numbers stop at their bounds,
 * DrownRandom can sink either of two floes that each weigh 1, and a win raises the saved streak
 * and then starts a new round. The field size is checked against 1 + 3n(n+1), and the saved best
 * is read back from PlayerPrefs.txt in the tests' own data folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RoundTests {
    [Fact]
    public void StartGameRunsARoundOfSinkingFloesOnTheMainScene() {
        Game.Play("StartGame");
        int n = MenuManager.instance.CircleCount;
        Field field = Game.Find<Field>();
        Assert.Equal("Main", Engine.Scene);
        // Ring k around the centre floe holds 6k floes, so n rings give 1 + 3n(n+1) in all; for n
        // = 2 that is 19.
        Assert.Equal(1 + 3 * n * (n + 1), field.Hexagons.Count);
        Assert.Equal(MenuManager.instance.EnemiesCount + 1, Game.Penguins.Length);
        Assert.Single(Game.Penguins, p => p.IsHuman);

        int floes = field.Hexagons.Count;
        // One second of play sinks exactly one floe.
        Game.Do("wait 1");
        Assert.Equal(floes - 1, field.Hexagons.Count);
        Follow camera = Game.Find<Follow>();
        // The camera stays at the length of its Offset from the human, compared to two decimals.
        Assert.Equal(camera.Offset.magnitude, Vector3.Distance(camera.transform.position, Game.Human.transform.position), 2);
    }

    [Fact]
    public void MenuNumbersStopAtTheirBoundsAndSizeTheNextRound() {
        // Both steps run past the ends, so the enemy count stops at 1 and the size stops at 100.
        Game.Play("ChangeEnemy -100", "ChangeSize 200");
        Assert.Equal("1", MenuManager.instance.EnemiesCountText.text);
        Assert.Equal("100", MenuManager.instance.CircleCountText.text);

        // From 100, a step of -98 leaves a size of 2, which the round below uses: 2 enemies plus
        // the human makes 3 penguins, and 1 + 3·2·3 makes 19 floes.
        Game.Do("ChangeEnemy 1", "ChangeSize -98");
        Assert.Equal("2", MenuManager.instance.EnemiesCountText.text);
        Assert.Equal("2", MenuManager.instance.CircleCountText.text);
        Game.Do("StartGame");
        Assert.Equal(3, Game.Penguins.Length);
        Assert.Equal(19, Game.Find<Field>().Hexagons.Count);
    }

    [Fact]
    public void DrownRandomCanSinkTheFloeThatHoldsTheLastUnitOfWeight() {
        Game.Play("ChangeSize -100", "ChangeSize 1", "StartGame");
        Field field = Game.Find<Field>();
        // The center and its neighbour 0 lose their common neighbour 1, so each weighs 1.
        Hexagon center = field.Hexagons[0];
        Hexagon first = center.Neighbors[0];
        center.Neighbors[1].SetBorder();

        bool centerSank = false;
        bool firstSank = false;
        // The list is refilled before each of the 40 draws because DrownRandom removes one floe;
        // each floe must sink at least once.
        for (int i = 0; i < 40; i++) {
            field.Hexagons.Clear();
            field.Hexagons.Add(first);
            field.Hexagons.Add(center);
            field.DrownRandom();
            Assert.Equal(1, field.Hexagons.Count);
            // The floe left in the list is the one that did not sink.
            centerSank |= field.Hexagons[0] == first;
            firstSank |= field.Hexagons[0] == center;
        }
        Assert.True(centerSank && firstSank);
    }

    [Fact]
    public void WonRoundRaisesAndSavesTheStreakAndStartsAnother() {
        Game.Play("ChangeEnemy -100", "StartGame", "wait 1");
        GameManager manager = Game.Find<GameManager>();
        Penguin human = Game.Human;
        Assert.StartsWith("Wins in a row: 0", manager.Stats.text);

        // The only enemy is moved far off the floes, so one second later the human has won.
        Game.Enemies[0].transform.position = new Vector3(100, 1, 100);
        Game.Do("wait 1");
        Assert.Equal("Wins in a row: 1  Best: 1", manager.Stats.text);
        // The best streak lands in the file under the data folder that Game points XDG_DATA_HOME
        // at.
        Assert.Contains("Best=1", File.ReadAllText(Path.Combine(Game.Data, "unity-stand-in", "PlayerPrefs.txt")));

        // Three seconds after the win, a new round holds a different human and again two penguins.
        Game.Do("wait 3");
        Assert.NotSame(human, Game.Human);
        Assert.Equal(2, Game.Penguins.Length);
    }
}
