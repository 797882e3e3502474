using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds what the game's two Unity scenes hold, "Menu" (build index 0) and
/// "Main" (1), runs the frames and passes on typed lines as button clicks and held keys.
/// </summary>
public static class Program {
    private static GameObject GameOverScreen;

    public static void Main() {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null) {
            Do(line);
        }
    }

    public static void Load() {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Menu", BuildMenu));
        Engine.Scenes.Add(("Main", BuildMain));
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// "wait SECONDS" runs the game that long, "key K SECONDS" holds K meanwhile, and "NAME [INT]"
    /// clicks the button that calls the public method NAME on an active object.
    /// </summary>
    public static void Do(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return;
        }
        if (words[0] == "wait") {
            Run(words[1]);
        }
        else if (words[0] == "key") {
            Engine.Keys.Add(words[1]);
            Run(words[2]);
            Engine.Release(words[1]);
        }
        else {
            Click(words[0], words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
            // The screen shows the click's effect on the next frame.
            Engine.Frame();
            Status();
        }
    }

    private static void Run(string seconds) {
        double frames = Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) / Time.fixedDeltaTime);
        for (int i = 0; i < frames; i++) {
            Engine.Frame();
            // 50 frames make a simulated second.
            if (Engine.FrameCount % 50 == 0) {
                Status();
            }
        }
    }

    private static void Click(string name, object[] args) {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
            MethodInfo method = behaviour.GetType().GetMethod(name, args.Select(arg => arg.GetType()).ToArray());
            if (method != null) {
                try {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e) {
                    Console.WriteLine(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine("No active object has " + name + (args.Length > 0 ? "(int)" : "()") + "; nothing clicked");
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    private static void Status() {
        string line = Engine.FrameCount / 50 + "s " + Engine.Scene + " | "
            + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text));
        Field field = UnityEngine.Object.FindObjectOfType<Field>();
        if (field != null) {
            Penguin human = UnityEngine.Object.FindObjectsOfType<Penguin>().FirstOrDefault(p => p.IsHuman);
            line += " | game over: " + (GameOverScreen.activeSelf ? "yes" : "no") + " | floes: " + field.Hexagons.Count
                + " | camera " + UnityEngine.Object.FindObjectOfType<Follow>().transform.position
                + " | human " + (human != null ? human.transform.position.ToString() : "-");
        }
        Console.WriteLine(line);
    }

    private static void BuildMenu() {
        MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        menu.RateUsURL = "https://example.com/rate-us";
        menu.MoreGamesURL = "https://example.com/more-games";
        menu.ShareText = "Knock the other penguins off the sinking ice floes!";
        new GameObject("LoadLevel").AddComponent<LoadLevel>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        menu.EnemiesCountText = AddText(canvas, "Enemies");
        menu.CircleCountText = AddText(canvas, "Size");
    }

    private static void BuildMain() {
        Follow camera = new GameObject("Camera").AddComponent<Follow>();
        camera.Offset = new Vector3(0, 6, -5);
        camera.RotSpeed = 5;

        // A floe: its cylinder reaches the hexagon's corners, so no gap opens where three floes
        // meet, and its top is 0.1 above the water.
        GameObject hexagon = Engine.Prefab("Hexagon");
        GameObject mesh = new GameObject("Mesh");
        mesh.transform.parent = hexagon.transform;
        mesh.AddComponent<MeshRenderer>();
        Collider floe = hexagon.AddComponent<Collider>();
        floe.radius = 1f;
        floe.height = 1.2f;
        floe.center = new Vector3(0, -0.5f, 0);
        hexagon.AddComponent<AudioSource>();
        new GameObject("Field").AddComponent<Field>().Prefab = hexagon.AddComponent<Hexagon>();

        // A penguin: its transform at its feet, its body 0.6 wide and 1 tall above them.
        GameObject penguin = Engine.Prefab("Penguin");
        penguin.AddComponent<Rigidbody>();
        Collider body = penguin.AddComponent<Collider>();
        body.radius = 0.3f;
        body.center = new Vector3(0, 0.5f, 0);
        penguin.AddComponent<Penguin>();
        penguin.AddComponent<EnemyController>();

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        GameOverScreen = new GameObject("GameOverScreen");
        GameOverScreen.transform.parent = canvas.transform;
        // Its two buttons: replay (LoadNextLevel 1) and menu (LoadNextLevel 0).
        GameOverScreen.AddComponent<LoadLevel>();

        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.EnemyPrefab = penguin.GetComponent<Penguin>();
        manager.GameOverScreen = GameOverScreen;
        manager.PenguinCount = AddText(canvas, "Penguins");
        manager.Stats = AddText(canvas, "Stats");
        manager.Position = AddText(GameOverScreen, "Result");
    }

    private static Text AddText(GameObject parent, string name) {
        GameObject text = new GameObject(name);
        text.transform.parent = parent.transform;
        return text.AddComponent<Text>();
    }
}
