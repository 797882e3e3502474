/*
 * Drives the game through typed menu commands and simulated frames to check how penguins behave: a
 * human walking off the floes dies and the game-over screen reports its place, a slide knocks a
 * rival up and away and then waits out a cooldown, and an enemy moves away from the border and
 * slides at a nearby rival. Each test starts from Game.Play, which seeds Random with 1 and loads
 * the menu, then sizes the round with ChangeEnemy and ChangeSize, and places penguins by setting
 * their positions directly before running frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PenguinTests {
    [Fact]
    public void HumanWalkedOffTheFloesDiesOnceAndTheGameOverScreenShowsItsPlace() {
        // The -100 steps first pin each menu count at its lower bound, so the step after each one
        // sets a known count.
        Game.Play("ChangeEnemy -100", "ChangeEnemy 2", "ChangeSize -100", "ChangeSize 3", "StartGame", "wait 1");
        GameManager manager = Game.Find<GameManager>();
        Penguin human = Game.Human;
        Engine.Keys.Add("w");
        // Holds w for at most 500 frames, which is 10 simulated seconds at 0.02 s per frame, and
        // stops on the frame the human dies, so a walk that never kills it cannot loop forever.
        for (int i = 0; i < 500 && human.CurrentState != Penguin.State.DEAD; i++) {
            Engine.Frame();
        }
        Engine.Keys.Remove("w");
        Assert.Equal(Penguin.State.DEAD, human.CurrentState);
        // The expected place is this count plus one.
        int standing = manager.Penguins.Count;

        // One more falls in before the screen shows: the place stays the one the human died in.
        Game.Enemies.First(p => p.CurrentState != Penguin.State.DEAD).transform.position = new Vector3(100, 1, 100);
        // The screen stays hidden for 149 frames and shows on the 150th, which is 3 simulated
        // seconds after the loop above ended.
        for (int i = 0; i < 149; i++) {
            Engine.Frame();
        }
        Assert.False(manager.GameOverScreen.activeSelf);
        Engine.Frame();
        Assert.True(manager.GameOverScreen.activeSelf);
        Assert.Equal("Position: " + (standing + 1), manager.Position.text);
        // A further second of play must leave the reported place unchanged.
        Game.Do("wait 1");
        Assert.Equal("Position: " + (standing + 1), manager.Position.text);
    }

    [Fact]
    public void SlideKnocksARivalAwayAndWaitsForItsCooldown() {
        Game.Play("ChangeEnemy -100", "ChangeSize -100", "ChangeSize 2", "StartGame", "wait 1", "key w 0.1");
        Penguin human = Game.Human;
        Penguin enemy = Game.Enemies[0];
        // The flattened camera-to-human direction is taken as forward, and the rival is placed 1.2
        // units ahead along it.
        Vector3 forward = human.transform.position - Game.Find<Follow>().transform.position;
        forward.y = 0;
        forward.Normalize();
        enemy.transform.position = human.transform.position + forward * 1.2f;

        // The slide must launch the rival upward and along forward, and 0.1 s later the human is
        // no longer sliding.
        Game.Do("key space 0.1");
        Assert.Equal(Penguin.State.FLYING, enemy.CurrentState);
        Assert.True(enemy.Rigidbody.velocity.y > 0);
        Assert.True(Vector3.Dot(enemy.Rigidbody.velocity, forward) > 0);
        Assert.False(human.IsSliding);

        Vector3 stop = human.transform.position;
        // A second press during the cooldown leaves the human frozen, with a position that rounds
        // to within 0.005 of where it stopped.
        Game.Do("key space 0.1");
        Assert.True(human.IsSlideFreese);
        Assert.Equal(0, Vector3.Distance(stop, human.transform.position), 2);

        // After 1.5 more seconds, a two-frame press starts a slide again.
        Game.Do("wait 1.5", "key space 0.04");
        Assert.True(human.IsSliding);
    }

    [Fact]
    public void EnemyKeepsOffTheBorderAndSlidesAtARivalInRange() {
        Game.Play("ChangeEnemy -100", "ChangeEnemy 1", "ChangeSize -100", "ChangeSize 4", "StartGame", "wait 1");
        Field field = Game.Find<Field>();
        Penguin nearBorder = Game.Enemies[0];
        Penguin attacker = Game.Enemies[1];
        // Takes the floe with the fewest neighbours; OrderBy is stable, so among ties the lowest
        // index wins.
        Hexagon edge = Enumerable.Range(0, field.Hexagons.Count).Select(i => field.Hexagons[i]).OrderBy(h => h.NeighborCount).First();
        nearBorder.transform.position = edge.transform.position + Vector3.up * 0.1f;
        // The attacker stands at the centre and the human stands one unit away from it.
        attacker.transform.position = new Vector3(0, 0.1f, 0);
        Game.Human.transform.position = new Vector3(1, 0.1f, 0);

        // After half a second, the enemy must be farther from its nearest border floe than it was
        // before.
        float before = BorderDistance(field, nearBorder);
        Game.Do("wait 0.5");
        Assert.True(BorderDistance(field, nearBorder) > before);
        // The human holds no key: only a knock from the attacker's slide moves it this far.
        Game.Do("wait 1");
        Assert.True(Vector3.Distance(new Vector3(1, 0.1f, 0), Game.Human.transform.position) > 1);
    }

    /// <summary>
    /// Measures to the centre of the border floe that FindClosest picks for the penguin's position.
    /// </summary>
    private static float BorderDistance(Field field, Penguin penguin) {
        return Vector3.Distance(penguin.transform.position, field.BorderHexagons.FindClosest(penguin.transform.position).transform.position);
    }
}
