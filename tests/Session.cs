using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the program as the start makes it, on prefs of its own (none at first unless an earlier
/// run's are given), played by the start's typed commands.
/// </summary>
public class Session
{
    public readonly string Prefs;
    readonly StringWriter Output = new();

    public Session(string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        PlayerPrefs.FileName = Prefs;
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Engine.Reset();
        Console.SetOut(Output);
        Host.Start();
    }

    public string Out => Output.ToString();

    public void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    public GameObject[] All(string name) => Engine.Objects.Where(g => Engine.Live(g) && g.name == name).ToArray();

    public GameObject[] Boxes => Engine.Objects.Where(g => Engine.Live(g) && g.tag == "PhysicsObjects").ToArray();

    public GameObject Landed => Boxes.FirstOrDefault(b => Mathf.Abs(b.transform.position.y + 3.5f) < 0.1f && b.transform.position.x < 5);

    /// <summary>
    /// Steps frames until done holds; false if it still doesn't after the given seconds.
    /// </summary>
    public bool Until(Func<bool> done, float seconds = 30)
    {
        for (int frames = (int)(seconds / Engine.FrameTime); !done(); frames--)
        {
            if (frames == 0) return false;
            Engine.Step();
        }
        return true;
    }

    /// <summary>
    /// The pixels where the main camera shows a world point, as a touch command takes them.
    /// </summary>
    public static string ScreenPoint(Vector3 p)
    {
        var camera = Camera.main;
        float h = camera.orthographicSize, w = h * Screen.width / Screen.height;
        var d = p - camera.transform.position;
        return (d.x / w + 1) / 2 * Screen.width + " " + (d.y / h + 1) / 2 * Screen.height;
    }

    public void Drag(GameObject thing, Vector3 to, float hold = 1)
    {
        Run("touch " + ScreenPoint(thing.transform.position) + " Began", "wait 0.04", "touch " + ScreenPoint(to) + " Moved", "wait " + hold);
        Run("touch " + ScreenPoint(to) + " Ended", "wait 0.02", "touch");
    }

    /// <summary>
    /// Drags a box resting on the ground past its right edge, and waits until a life is lost.
    /// </summary>
    public void DropBox()
    {
        int life = GameOverSetting.Life;
        bool Dropped() => GameOverSetting.Life != life || GameOverSetting.GameOver;
        // A touch can miss when the box or the camera moves meanwhile, so the drag is tried again.
        for (int tries = 0; tries < 3 && !Dropped(); tries++)
        {
            Until(() => Landed != null);
            Drag(Landed, new Vector3(8.5f, 0));
            Until(Dropped, 3);
        }
    }

    /// <summary>
    /// Waits for a box resting on the ground while a bomb is on its way.
    /// </summary>
    public (GameObject Box, GameObject Bomb) BoxAndBomb()
    {
        GameObject box = null, bomb = null;
        Xunit.Assert.True(Until(() => (box = Landed) != null && (bomb = GameObject.Find("Bomb(Clone)")) != null, 60));
        return (box, bomb);
    }

    public void PlayToGameOver()
    {
        for (int drops = 0; drops < 40 && !GameOverSetting.GameOver; drops++) DropBox();
    }
}
