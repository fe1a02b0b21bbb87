/*
 * Turns text commands into engine actions. Start registers the two scene builders and loads the
 * menu. Run picks an action by a line's first word and ignores any line it doesn't know. Frames
 * advance only through wait, so the fingers set by a touch line stay in Input.touches for every
 * later frame until the next touch line replaces them. show prints the UI state of the live
 * objects and the game's global values.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: registers the scenes, loads the menu and runs typed commands.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.Scenes["Menu"] = Scenes.Menu;
        Engine.Scenes["Game"] = Scenes.Game;
        Engine.Load("Menu");
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become frames of 0.02 s, so wait 1 gives 50 steps. An exact half of a
                // frame rounds to even, so 0.5 frames gives 0 steps.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.FrameTime); i > 0; i--) Engine.Step();
                break;
            case "touch":
                // The words after the first go in threes: x, y and phase. A trailing partial group
                // is dropped, so touch 10 20 Began 5 gives one touch, and a bare touch clears
                // every finger.
                Input.touches = Enumerable.Range(0, (words.Length - 1) / 3).Select(i => new Touch
                {
                    position = new Vector2(float.Parse(words[i * 3 + 1]), float.Parse(words[i * 3 + 2])),
                    phase = Enum.Parse<TouchPhase>(words[i * 3 + 3])
                }).ToArray();
                break;
            case "click":
                // Find sees only live objects, so a button that is destroyed or sits under a
                // template is reported as missing.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) Console.WriteLine("No button " + words[1]);
                else if (!button.interactable) Console.WriteLine(words[1] + " is not interactable");
                else button.onClick.Invoke();
                break;
            case "show":
                Show();
                break;
        }
    }

    static void Show()
    {
        foreach (var g in Engine.Objects.Where(Engine.Live))
        {
            var line = g.name + " " + g.transform.position;
            if (g.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\"";
            if (g.GetComponent<Slider>() is Slider slider) line += " value " + slider.value;
            if (g.GetComponent<Button>() is Button button) line += " interactable " + button.interactable;
            if (g.GetComponent<Image>() is Image image) line += " image " + image.enabled + " " + image.color;
            Console.WriteLine(line);
        }
        var score = UnityEngine.Object.FindObjectOfType<ScoreManager>();
        var camera = Camera.main;
        Console.WriteLine("Life " + GameOverSetting.Life + ", GameOver " + GameOverSetting.GameOver + ", GamePaused " + GameOverSetting.GamePaused
            + ", gems " + GemManager.QueryGems() + ", score " + (score ? score.GetScore().ToString() : "-") + ", timeScale " + Time.timeScale
            + ", camera " + camera.transform.position + " size " + camera.orthographicSize);
    }
}
