/*
 * Tests the edge rules of gem spending, Play On, the drop zone, sharing, best-score ties and score
 * reporting. Each test sets up a fresh Session and then puts the game straight into the state it
 * needs, by setting statics, moving objects or calling components directly.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void UseGemsRefusesMoreThanTheBalance()
    {
        new Session();
        // One gem over the balance is refused and leaves the balance unchanged; spending the exact
        // balance is allowed and leaves zero.
        Assert.False(GemManager.UseGems(1001));
        Assert.Equal(1000, GemManager.QueryGems());
        Assert.True(GemManager.UseGems(1000));
        Assert.Equal(0, GemManager.QueryGems());
    }

    [Fact]
    public void PlayOnToastsMissingGemsAndItsLimit()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        GameOverSetting.GameOver = true;
        s.Run("wait 0.1");
        // After spending 600 gems, 400 remain, which is below the 500 that Play On costs, so the
        // click is refused and nothing is charged.
        GemManager.UseGems(600);
        s.Run("click PlayOn", "wait 0.02");
        Assert.True(GameOverSetting.GameOver);
        Assert.Equal(400, GemManager.QueryGems());
        // A limit of 0 refuses Play On even with 1000 gems; the two toasts appear in this order.
        GameOverSetting.PlayOnLimit = 0;
        GemManager.AddGems(600);
        s.Run("click PlayOn", "wait 0.02");
        Assert.True(GameOverSetting.GameOver);
        Assert.Equal(new[] { "_Not Enough Gems_", "_PlayOn Limit Reached_" }, s.All("Toast(Clone)").Select(t => t.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void ZoneIgnoresHeldBoxesTriggersAndBombs()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        var (box, bomb) = s.BoxAndBomb();
        var held = box.GetComponent<SpringJoint2D>();
        held.enabled = true;
        // A box held by an enabled spring joint survives in the zone at y = -10, while a bomb
        // there is destroyed.
        held.connectedAnchor = new Vector2(0, -10);
        box.transform.position = new Vector3(0, -10);
        bomb.transform.position = new Vector3(3, -10);
        s.Run("wait 0.04");
        Assert.True(box);
        Assert.False(bomb);
        held.enabled = false;
        box.GetComponent<BoxCollider2D>().isTrigger = true;
        box.transform.position = new Vector3(0, 0);
        s.Run("wait 0.02");
        Assert.True(box);
        // A box that is a trigger at the origin is not removed, and no lives are lost; the bomb
        // removed earlier did not cost one either.
        Assert.Equal(10, GameOverSetting.Life);
    }

    [Fact]
    public void ShareRewardIsNotPaidAgainInALaterRun()
    {
        var s = new Session();
        s.Run("wait 0.1", "click Share", "click Share");
        new Session(s.Prefs).Run("wait 0.1");
        var share = GameObject.Find("Share").GetComponent<FBPost>();
        // Calling the share directly in a later run pays nothing beyond the 2000 gems saved from
        // the first run.
        share.ShareOnFB();
        share.ShareOnFB();
        Assert.Equal(2000, GemManager.QueryGems());
    }

    [Fact]
    public void TyingTheBestScoreIsNoNewBest()
    {
        var s = new Session();
        s.Run("click Play", "wait 0.1");
        var score = Object.FindObjectOfType<ScoreManager>();
        Assert.True(s.Until(() => score.GetScore() == 2));
        // Setting the saved best to exactly the current score of 2 shows that a tie hides the
        // best-score badge.
        PlayerPrefs.SetFloat("Game", 2);
        GameOverSetting.GameOver = true;
        s.Run("wait 0.1");
        Assert.False(GameObject.Find("Best").GetComponent<Image>().enabled);
        Assert.Equal("CURRENT SCORE 2\nHIGH SCORE 2", GameObject.Find("Result").GetComponent<Text>().text);
    }

    [Fact]
    public void ScoreReportBeforeSignInToastsAFailure()
    {
        var s = new Session();
        // Loading the game scene directly skips the menu, which does the sign-in, so the score
        // report fails with a toast and no leaderboard entry.
        Engine.Load("Game");
        s.Run("wait 0.1");
        GameOverSetting.GameOver = true;
        s.Run("wait 0.1");
        Assert.Equal("_Unable To Report Score_", GameObject.Find("Toast(Clone)").GetComponentInChildren<Text>().text);
        Assert.Empty(PlayGamesPlatform.Instance.Boards);
    }
}
