/*
 * Plays the program end to end through Session and checks what a player sees: the menu, the gem
 * balance across runs on the same prefs file, ads and sharing, sign-in and achievements,
 * launching, dragging and pinching, lives, game over, pause, bombs, fog and sounds. Each test
 * builds a fresh Session, which gives the run a new prefs file and resets the engine, so no state
 * carries over between tests. Steps are typed commands ("wait", "click", "touch") or Session.Until
 * loops that step frames until a condition holds or time runs out. One test starts the built
 * program in a separate process instead and reads its console.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Reads the label of the UI Text on the object with this name, such as the gem count or the
    /// FPS readout.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static Button Button(string name) => GameObject.Find(name).GetComponent<Button>();
    /// <summary>
    /// The score held by the scene's ScoreManager, used in tests that wait for points or compare
    /// them later.
    /// </summary>
    static float Score() => UnityEngine.Object.FindObjectOfType<ScoreManager>().GetScore();

    [Fact]
    public void PlayStartsTheGameAfresh()
    {
        var s = new Session();
        // Game-over state and zero lives are set first, so the asserts below show that Play resets
        // them to false and 10.
        GameOverSetting.GameOver = true;
        GameOverSetting.Life = 0;
        s.Run("wait 0.1", "click Play", "wait 0.1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(10, GameOverSetting.Life);
        Assert.False(GameOverSetting.GameOver);
    }

    [Fact]
    public void LevelsSlidesTheMenuDownAndItsPanelIn()
    {
        var s = new Session();
        // Half a second into the slide, both objects should be part of the way down: the menu
        // between -9 and -1, and the panel kept 10 units above it.
        s.Run("wait 0.1", "click Levels", "wait 0.5");
        var menu = GameObject.Find("Menu").transform;
        var panel = GameObject.Find("LevelsPanel(Clone)").transform;
        Assert.InRange(menu.position.y, -9, -1);
        Assert.Equal(menu.position.y + 10, panel.position.y, 3);
        // After a further 3 seconds the slide has finished: the menu is at -10 and the panel has
        // taken its old place at 0.
        s.Run("wait 3");
        Assert.Equal(-10, menu.position.y, 1);
        Assert.Equal(0, panel.position.y, 1);
    }

    [Fact]
    public void ScenesAreDressed()
    {
        var s = new Session();
        var tiles = s.All("Tile(Clone)").Select(t => t.transform.position.x).ToArray();
        // The world x of the screen's left edge; the camera is centred, so -left is the right
        // edge.
        float left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        // The tiles must reach past both screen edges, within 5.12 units of their centres.
        Assert.True(tiles.Min() - 5.12f <= left && tiles.Max() + 5.12f >= -left);
        s.Run("wait 3.5");
        Assert.Equal(3, s.All("Crate(Clone)").Length);
        s.Run("click Play", "wait 0.5");
        var canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        Assert.Equal(new Vector2(Screen.width, Screen.height), canvas.sizeDelta);
        // The canvas is scaled so that the screen's width in pixels spans the 2·|left| world units
        // the camera shows.
        Assert.Equal(-2 * left, canvas.localScale.x * Screen.width, 3);
        Assert.Equal(50, double.Parse(Text("FPS")), 1);
    }

    [Fact]
    public void GemsShowAndLastToTheNextRun()
    {
        var s = new Session();
        s.Run("wait 0.1");
        Assert.Equal("1000", Text("Gems"));
        // A fresh prefs file starts at 1000 gems, and one frame after the ad the label shows 500
        // more.
        s.Run("click Ad", "wait 0.02");
        Assert.Equal("1500", Text("Gems"));
        // A new run on the same prefs file must read the saved 1500.
        new Session(s.Prefs).Run("wait 0.1");
        Assert.Equal("1500", Text("Gems"));
    }

    [Fact]
    public void AdPaysFiveHundredGems()
    {
        var s = new Session();
        s.Run("wait 0.1");
        Assert.True(Button("Ad").interactable);
        // No wait follows the click, so the 500 gems are credited inside the click itself, along
        // with the "Ad played" line that Vungle.playAd prints.
        s.Run("click Ad");
        Assert.Contains("Ad played", s.Out);
        Assert.Equal(1500, GemManager.QueryGems());
    }

    [Fact]
    public void SecondShareTapPaysOnce()
    {
        var s = new Session();
        s.Run("wait 0.1", "click Share");
        // The first share opens the sharer link but pays nothing yet; the 1000 gems arrive with
        // the next tap.
        Assert.Contains("URL opened: https://facebook.com/sharer/", s.Out);
        Assert.Equal(1000, GemManager.QueryGems());
        // The second tap pays 1000 gems (balance 2000), and the third is refused because the
        // button is no longer interactable.
        s.Run("click Share", "click Share");
        Assert.Contains("Share is not interactable", s.Out);
        Assert.Equal(2000, GemManager.QueryGems());
        // The spent reward is saved, so the button stays disabled in a later run.
        new Session(s.Prefs).Run("wait 0.1");
        Assert.False(Button("Share").interactable);
    }

    static string Program(string input)
    {
        // Runs the built Example.dll with its own prefs file, passed through the PLAYERPREFS
        // variable, so it shares no saved state with other tests.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        using var program = Process.Start(start);
        program.StandardInput.Write(input);
        // Closing stdin gives the program end of input after the last command.
        program.StandardInput.Close();
        // Output is read to the end before waiting for exit, so a full output pipe cannot block
        // the child while the test waits.
        var output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        return output;
    }

    [Fact]
    public void ExitAndQuitEndTheProgram()
    {
        // The trailing "show" prints nothing, which shows that the program ended at Exit.
        Assert.Equal("Quit", Program("click Exit\nshow\n").Trim());
        var output = Program("click Play\nwait 0.1\nclick Pause\nwait 0.1\nclick Quit\nshow\n");
        Assert.EndsWith("Quit", output.Trim());
        // The game must quit from the pause menu before any "Life " text has been printed.
        Assert.DoesNotContain("Life ", output);
    }

    [Fact]
    public void MenuSignsInAndTheGameIncrementsAnAchievement()
    {
        var s = new Session();
        s.Run("wait 0.1");
        // The menu scene alone makes the Play Games instance the active social platform and signs
        // it in.
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.True(PlayGamesPlatform.Instance.authenticated);
        s.Run("click Play", "wait 0.1");
        Assert.Equal(1, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_PLAY"]);
    }

    [Fact]
    public void HelpOpensAndClosesAndTipOpensOnce()
    {
        var s = new Session();
        s.Run("wait 0.1", "click Help", "wait 0.02");
        Assert.Single(s.All("HelpPanel(Clone)"));
        s.Run("click Close", "wait 0.02");
        Assert.Empty(s.All("HelpPanel(Clone)"));
        s.Run("click Tip", "click Tip", "wait 0.02");
        var tip = Assert.Single(s.All("TipContent(Clone)"));
        Assert.Same(GameObject.Find("Menu").transform, tip.transform.parent);
        Assert.Contains("Tip is not interactable", s.Out);
    }

    [Fact]
    public void LauncherFiresKicksTheCameraAndScores()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        // Until waits up to its default 30 seconds for the first point.
        Assert.True(s.Until(() => Score() == 1));
        Assert.Single(s.All("Spark(Clone)"));
        Assert.Single(s.All("Box(Clone)").Concat(s.All("Bomb(Clone)")));
        var kicked = Camera.main.transform.position;
        // A launch kicks the camera below and to the left of its rest position.
        Assert.True(kicked.x < -0.9f && kicked.y < -0.2f);
        s.Run("wait 0.9");
        // Within 0.9 seconds the camera is back close to x = 0.
        Assert.InRange(Camera.main.transform.position.x, -0.1f, 0);
        // The next launch must score within 1.2 seconds and leave a second spark.
        Assert.True(s.Until(() => Score() == 2, 1.2f));
        Assert.Equal(2, s.All("Spark(Clone)").Length);
    }

    [Fact]
    public void TouchDragsABoxAndLetsItGo()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        GameObject box = null;
        // Waits up to 60 seconds for a box to exist.
        Assert.True(s.Until(() => (box = s.Boxes.FirstOrDefault()) != null, 60));
        // The touch starts on the box's screen position and moves to pixel (640, 500); the
        // one-second hold lets the box reach the finger.
        s.Run("touch " + Session.ScreenPoint(box.transform.position) + " Began", "wait 0.04", "touch 640 500 Moved", "wait 1");
        Assert.True(GameObject.Find("Drag").GetComponent<LineRenderer>().enabled);
        Assert.True(GameObject.Find("Hand").GetComponent<SpriteRenderer>().enabled && GameObject.Find("Aim").GetComponent<SpriteRenderer>().enabled);
        var finger = Camera.main.ScreenToWorldPoint(new Vector3(640, 500));
        Assert.True(((Vector2)(box.transform.position - finger)).magnitude < 0.3f);
        // The bare touch line after the release matches how Session.Drag ends a drag.
        s.Run("touch 640 500 Ended", "wait 0.02", "touch", "wait 0.5");
        Assert.False(GameObject.Find("Drag").GetComponent<LineRenderer>().enabled || GameObject.Find("Hand").GetComponent<SpriteRenderer>().enabled);
        Assert.False(box.GetComponent<SpringJoint2D>().enabled);
        // Once released, the box has fallen more than half a unit below the finger's world point.
        Assert.True(box.transform.position.y < finger.y - 0.5f);
    }

    [Fact]
    public void PinchZoomsBetweenFiveAndTen()
    {
        var s = new Session();
        // Two fingers 280 pixels apart pinch to 24 pixels apart; the camera settles at size 5.2.
        s.Run("click Play", "wait 0.1", "touch 500 700 Began 780 700 Began", "wait 0.04", "touch 628 700 Moved 652 700 Moved", "wait 1");
        Assert.Equal(5.2f, Camera.main.orthographicSize, 3);
        // In every case checked here CamPos stays 4.45 below the size: 5.2→0.75, 5→0.55, 10→5.55.
        Assert.Equal(0.75f, MoveCam.CamPos, 3);
        // Spreading the fingers to 680 pixels apart would zoom below 5, so the size stops at 5.
        s.Run("touch 300 700 Moved 980 700 Moved", "wait 0.1");
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(0.55f, MoveCam.CamPos, 3);
        // Six full-width pinches down to one point push the size up, and it stops at 10.
        for (int i = 0; i < 6; i++) s.Run("touch 0 700 Began 1280 700 Began", "wait 0.04", "touch 640 700 Moved 640 700 Moved", "wait 0.04");
        Assert.Equal(10, Camera.main.orthographicSize);
        Assert.Equal(5.55f, MoveCam.CamPos, 3);
        s.Run("wait 2");
        Assert.True(Camera.main.transform.position.y > 4);
    }

    [Fact]
    public void DroppedBoxesCostLivesUntilTheGameEnds()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        var slider = GameObject.Find("Life").GetComponent<Slider>();
        var bar = GameObject.Find("Bar").GetComponent<Image>();
        s.DropBox();
        // One dropped box costs between one and four lives from the starting 10.
        Assert.InRange(GameOverSetting.Life, 6, 9);
        Assert.Equal(GameOverSetting.Life, slider.value);
        Assert.True(bar.color.r > 0.5f && bar.color.g > 0.9f);
        while (GameOverSetting.Life > 0) s.DropBox();
        Assert.False(GameOverSetting.GameOver);
        Assert.True(bar.color.r > 0.9f && bar.color.g < 0.5f);
        s.DropBox();
        Assert.True(GameOverSetting.GameOver);
        Assert.Equal(0, slider.value);
    }

    [Fact]
    public void GameOverShowsTheMenuAndReportsTheScore()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        // Game over triggers the score report, leaderboard and achievements checked below; the
        // score is then frozen, which the 6-second wait confirms.
        s.PlayToGameOver();
        float score = Score();
        s.Run("wait 6");
        Assert.Equal(score, Score());
        var menu = GameObject.Find("GameOverMenu(Clone)").transform.position;
        Assert.Equal(5.8f, menu.x, 1);
        Assert.Equal(Camera.main.transform.position.y, menu.y, 3);
        Assert.False(Button("Pause").interactable);
        var games = PlayGamesPlatform.Instance;
        Assert.Equal(new[] { (long)score }, games.Boards["LEADERBOARD_ID"]);
        Assert.Equal("CURRENT SCORE " + score + "\nHIGH SCORE " + score, Text("Result"));
        Assert.Equal(score, PlayerPrefs.GetFloat("Game", 0));
        Assert.True(GameObject.Find("Best").GetComponent<Image>().enabled);
        foreach (var goal in new[] { 30, 80, 150, 200 })
            Assert.Equal(Math.Min(score * 100 / goal, 100), games.Achievements["ACHIEVEMENT_ID_SCORE_" + goal], 3);
        Assert.Equal(score, games.Achievements["ACHIEVEMENT_ID_TOTAL_SCORE"]);
        Assert.Contains("Leaderboard LEADERBOARD_ID: " + score, s.Out);
    }

    [Fact]
    public void PlayOnBuysThreeMoreLives()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        s.PlayToGameOver();
        s.Run("wait 3");
        int gems = GemManager.QueryGems();
        // The hint is shown on the game-over menu until Play On is first used; after the second
        // game over it is gone.
        Assert.True(GameObject.Find("Hint"));
        s.Run("click PlayOn", "wait 0.02");
        // Play On costs 500 gems and restarts play with 3 lives and the game-over menu removed.
        Assert.Equal(gems - 500, GemManager.QueryGems());
        Assert.False(GameOverSetting.GameOver);
        Assert.Equal(3, GameOverSetting.Life);
        Assert.Equal(3, GameObject.Find("Life").GetComponent<Slider>().value);
        Assert.Empty(s.All("GameOverMenu(Clone)"));
        s.PlayToGameOver();
        s.Run("wait 0.1");
        Assert.Single(s.All("GameOverMenu(Clone)"));
        Assert.Null(GameObject.Find("Hint"));
    }

    [Fact]
    public void PauseFreezesTheGameAndItsMenuLeavesUnfrozen()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1", "click Pause", "wait 3");
        // After 3 paused seconds the time scale is 0 and the score is still 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Single(s.All("PauseMenu(Clone)"));
        Assert.False(Button("Pause").interactable);
        Assert.Equal(0, Score());
        s.Run("click Menu", "wait 1.5");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Leaving through the pause menu loads the menu scene and dresses it with crates again, so
        // time runs there.
        Assert.NotEmpty(s.All("Crate(Clone)"));
    }

    [Fact]
    public void BombBlastsNearbyBoxesAndLeavesSmoke()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        // Without the launch kick, only a blast moves the camera.
        GameObject.Find("Launcher").GetComponent<LauchPrefabs>().LauncherLeft = 0;
        var (box, bomb) = s.BoxAndBomb();
        var before = box.transform.position;
        var cam = Camera.main.transform;
        var camBefore = cam.position;
        float shake = 0;
        // The camera's largest move from where it was just before the bomb went off.
        void Watch()
        {
            // While the bomb exists and its timer is still non-negative, the baseline follows the
            // camera; after that, the largest move from that baseline is recorded.
            if (bomb && bomb.GetComponent<Explode>().ExplodingTimer >= 0) camBefore = cam.position;
            else shake = Math.Max(shake, (cam.position - camBefore).magnitude);
        }
        // Waits up to 5 seconds for the bomb to be destroyed.
        Assert.True(s.Until(() => { Watch(); return !bomb; }, 5));
        // Keeps watching the shake for half a second more; the condition is always false, so the
        // result is ignored.
        s.Until(() => { Watch(); return false; }, 0.5f);
        Assert.True(shake > 0.05f);
        Assert.NotEmpty(s.All("Smoke(Clone)"));
        Assert.True((box.transform.position - before).magnitude > 0.1f);
    }

    [Fact]
    public void FogComesAfterFifteenSecondsForTen()
    {
        var s = new Session();
        // Play starts at 0.1 s, so there is no fog at 14.9 s and there is fog at 15.1 s.
        s.Run("click Play", "wait 0.1", "wait 14.8");
        Assert.Empty(s.All("Fog(Clone)"));
        s.Run("wait 0.2");
        Assert.Single(s.All("Fog(Clone)"));
        // The fog is still there at 25.0 s and gone by 25.2 s.
        s.Run("wait 9.9");
        Assert.Single(s.All("Fog(Clone)"));
        s.Run("wait 0.2");
        Assert.Empty(s.All("Fog(Clone)"));
    }

    [Fact]
    public void OnlyFastImpactsSound()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        GameObject box = null;
        // A box just launched while the camera was still, so that the finger's world point only eases back.
        Assert.True(s.Until(() => (box = s.Boxes.FirstOrDefault(b => b.transform.position.x < -6)) != null
            && (Camera.main.transform.position - new Vector3(-1, -0.25f, -10)).magnitude < 0.1f, 60));
        // Only output written after this point is searched, so earlier sounds do not count.
        int heard = s.Out.Length;
        s.Drag(box, new Vector3(0, -3.2f), 1.5f);
        s.Run("wait 0.5");
        // The box is dropped gently onto the ground (y ≈ -3.5) and must make no sound within half
        // a second; a later impact, within Until's 30 seconds, must play one.
        Assert.Equal(-3.5f, box.transform.position.y, 2);
        Assert.DoesNotContain("Sound played", s.Out.Substring(heard));
        Assert.True(s.Until(() => s.Out.Substring(heard).Contains("Sound played: Box(Clone)")));
    }

    [Fact]
    public void GameOverPopsEveryBoxForAGem()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        s.PlayToGameOver();
        int gems = GemManager.QueryGems(), boxes = s.Boxes.Length;
        // Game over gives every box at least one pop effect.
        Assert.True(s.All("Pop(Clone)").Length >= boxes);
        s.Run("wait 3");
        Assert.Empty(s.Boxes);
        // Three seconds later every box is gone and each one has paid one gem.
        Assert.Equal(gems + boxes, GemManager.QueryGems());
    }
}
