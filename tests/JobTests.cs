// Every job of the game played through the example's scenes as a player would, then the rules
// that the jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Extensions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own fresh folder under the
    /// temp path. The constructor passes that folder to Game.Start.
    /// </summary>
    private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

    public JobTests()
    {
        Game.Start(_dataDir);
    }

    /// <summary>
    /// Runs the commands in order and joins what each one prints. Several tests prefix this result
    /// to a label passed to Text, which only works when the commands print nothing.
    /// </summary>
    private static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Game.Do));
    }

    private static string Text(string name)
    {
        // Reads one label from the show output. For a line "Coin: 123" and the name "Coin" it
        // returns "123". The first matching line wins, and null comes back when no line matches.
        return Do("show").Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
    }

    private static int Number(string text)
    {
        // Takes the first run of digits anywhere in the text, so "Need Distance: 520" gives 520. A
        // minus sign is dropped, and text with no digit makes int.Parse throw.
        return int.Parse(new string(text.SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray()));
    }

    private static bool Shown(string name)
    {
        // Matches the whole name, and counts an object only while it and every parent are active.
        return Host.SceneObjects.Any(o => o.name == name && o.activeInHierarchy);
    }

    private static Vector3[] Positions(string name)
    {
        // Matches by prefix, so "Player" also finds "Player1(Clone)" and one call can return
        // several objects.
        return Host.SceneObjects.Where(o => o.name.StartsWith(name)).Select(o => o.transform.position).ToArray();
    }

    private static void WaitUntil(Func<bool> done)
    {
        // Steps at most 150 × 60 = 9000 frames, then fails the test if the condition still does
        // not hold.
        for (var frame = 0; frame < 150 * 60 && !done(); frame++)
            Host.Frame();
        Assert.True(done());
    }

    /// <summary>Throws a paper at each of the next mailboxes as it nears the player's height.</summary>
    private static void Deliver(int count)
    {
        var thrownAt = new HashSet<GameObject>();
        // The player's height is read once, so every mailbox is judged against where the player
        // stood when delivery began.
        var playerY = Positions("Player")[0].y;
        WaitUntil(() =>
        {
            foreach (var box in Host.SceneObjects.Where(o => o.name.StartsWith("Mailbox")).ToArray())
                if (box.transform.position.y - playerY is > 0f and <= 1f && thrownAt.Count < count && thrownAt.Add(box))
                    Do(box.transform.position.x < 0 ? "click LeftFire" : "click RightFire");
            return thrownAt.Count == count;
        });
        // Half a second more passes before the caller checks the result.
        Do("wait 0.5");
    }

    [Fact]
    public void HomeShowsStoredCoinsAndChallengeTargets()
    {
        PlayerPrefs.SetInt("PlayerCoin", 123);
        PlayerPrefs.SetInt("DistanceLevel", 2);
        // The values are stored before Game.Start runs again, so the home scene reads them when it
        // loads.
        Game.Start(_dataDir);
        Assert.Equal("123", Text("Coin"));
        var challenges = Do("click Challenge", "show");
        // Level 2 expects a distance target of 520. The unset score level shows as level 1 with a
        // target of 20.
        Assert.Contains("DistanceLevel: 2\nDistanceValue: Need Distance: 520", challenges);
        Assert.Contains("ScoreLevel: 1\nScoreValue: Need Score: 20", challenges);
    }

    [Fact]
    public void ChallengeOpensItsCanvasAndBackReturns()
    {
        Assert.Contains("button ScoreChallenge", Do("click Challenge", "show"));
        var home = Do("click Back", "show");
        Assert.Contains("button Play", home);
        Assert.DoesNotContain("button ScoreChallenge", home);
    }

    /// <summary>
    /// The \n in these strings is a backslash and an n, not a line break, so each HUD label prints
    /// on a single show line. In a challenge, the label of the other mode is expected to show the
    /// scene number.
    /// </summary>
    [Theory]
    [InlineData("", "Score: Score\\n0", "click Play")]
    [InlineData("Score", "Distance: Scene\\n1", "click Challenge", "click ScoreChallenge")]
    [InlineData("Distance", "Score: Scene\\n1", "click Challenge", "click DistanceChallenge")]
    public void PlayAndChallengesSetPlayModeAndFadeIntoGamePlay(string playMode, string hud, params string[] commands)
    {
        var show = Do(commands.Concat(new[] { "wait 2.1", "show" }).ToArray());
        // The default "none" tells a PlayMode that was never stored apart from the empty string
        // that plain Play is expected to store.
        Assert.Equal(playMode, PlayerPrefs.GetString("PlayMode", "none"));
        Assert.StartsWith("GamePlay\n", show);
        Assert.Contains(hud, show);
    }

    [Fact]
    public void StoreFadesIntoTheInventory()
    {
        Assert.StartsWith("Inventory\n", Do("click Store", "wait 0.1", "show"));
    }

    [Fact]
    public void RateOpensTheStorePageOnTheFirstLaunchAndAfterAQuit()
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Do("click Rate", "quit");
        Game.Start(_dataDir);
        Do("click Rate");
        Console.SetOut(stdout);
        // Splitting on the URL yields one piece more than its occurrences, so a count of 2 means
        // the page opened once in each launch.
        Assert.Equal(2, output.ToString().Split("OpenURL http://play.google.com/store/apps/details?id=com.example.paperthrow").Length - 1);
    }

    [Fact]
    public void EscapeTogglesTheQuitPanelWhoseQuitStoresLastOnline()
    {
        Assert.Contains("button Quit", Do("key Escape", "show"));
        Assert.DoesNotContain("button Quit", Do("key Escape", "show"));
        Do("key Escape", "click Quit");
        Assert.True(Host.QuitRequested);
        // "0" is the default returned when LastOnline was never stored.
        Assert.NotEqual("0", PlayerPrefs.GetString("LastOnline", "0"));
    }

    [Fact]
    public void RunSpawnsTheSelectedPlayerAndShowsTheHudAfterStartTime()
    {
        var starting = Do("click Play", "wait 1", "show");
        // At one second the player sprite already stands at 0, -3 while no button is shown. The
        // fire buttons appear between 2 and 2.1 seconds into the run.
        Assert.Contains("sprite Player1(Clone) at 0.00 -3.00", starting);
        Assert.DoesNotContain("button", starting);
        Assert.Contains("button LeftFire", Do("wait 1.1", "show"));
    }

    [Fact]
    public void DistanceAdvancesAndSpeedRampsPastTheFirstThreshold()
    {
        Do("click Play", "wait 14");
        Assert.InRange(Number(Text("Distance")), 24, 30);
        Assert.InRange(Singleton<GameManager>.Instance.Speed, 2.5f, 3.1f);
        Assert.Equal("Score\\n0", Text("Score"));
    }

    [Fact]
    public void SpawnersPlaceEverythingWithinTheirLimitsAndCapMailboxes()
    {
        Do("click Play");
        var mailboxSeen = false;
        // Mailboxes are checked every frame: once speed ramps up, one can leave before the next spawns.
        for (var frame = 0; frame < 20 * 60; frame++)
        {
            Host.Frame();
            var mailboxes = Positions("Mailbox");
            Assert.True(mailboxes.Length <= 3);
            Assert.All(mailboxes, p => Assert.Equal(6.24f, Math.Abs(p.x)));
            mailboxSeen |= mailboxes.Length > 0;
        }
        Assert.True(mailboxSeen);
        Assert.All(Positions("Car"), p => Assert.True(Math.Abs(p.x) <= 4.3f && Math.Abs(p.y - 9.2f) < 0.001f));
        Assert.All(Positions("Trash"), p => Assert.Equal(6.24f, Math.Abs(p.x)));
        // Contains compares floats exactly, so a sewer at any other x, even slightly off, fails.
        Assert.All(Positions("Sewer"), p => Assert.Contains(p.x, new[] { -4.54f, 4.5f }));
        Assert.All(Positions("Person"), p => Assert.Equal(7.5f, Math.Abs(p.x)));
        // Every kind must have appeared by the end, so the checks above cannot pass on empty lists
        // alone.
        Assert.All(new[] { "Car", "Trash", "Sewer", "Person" }, name => Assert.True(Positions(name).Length > 0, name + " missing"));
    }

    [Fact]
    public void JoystickSteersAtMostFullSpeedWithinTheLimits()
    {
        // Dragging to screen point 1150, 150 is expected to move the player to x = 2.5 within half
        // a second. The precision argument compares after rounding to that many decimals.
        Do("click Play", "wait 2.1", "drag 1150 150", "wait 0.5");
        Assert.Equal(2.5, Positions("Player")[0].x, 2);
        // Holding the drag for three seconds pushes the player to the edge, x = 5.3 and y = 6.2.
        // That position must still hold one second after release.
        Do("drag 1150 1150", "wait 3", "release", "wait 1");
        Assert.Equal(5.3, Positions("Player")[0].x, 3);
        Assert.Equal(6.2, Positions("Player")[0].y, 3);
    }

    [Fact]
    public void FireThrowsOnePaperPerIntervalToItsSide()
    {
        // The second click falls within the firing interval, so only one paper exists and it is on
        // the left.
        Do("click Play", "wait 2.1", "click LeftFire", "click LeftFire", "wait 0.1");
        Assert.True(Assert.Single(Positions("Paper")).x < 0);
        // The left paper may still exist, hence Contains rather than Single.
        Do("wait 0.5", "click RightFire", "wait 0.1");
        Assert.Contains(Positions("Paper"), p => p.x > 0);
    }

    [Fact]
    public void APaperThatReachesAMailboxScores()
    {
        Do("click Play", "wait 2.1");
        Deliver(1);
        Assert.Equal("Score\\n1", Text("Score"));
    }

    [Fact]
    public void MissesAreNotifiedAndTheFifthInARowEndsTheRun()
    {
        Do("click Play");
        WaitUntil(() => Shown("Notification"));
        // The first missed mailbox reads a count of 1. By the time the game-over canvas is up, the
        // count has reached 5.
        Assert.Equal("Miss 1 Mail Box(es)", Text("Notification"));
        WaitUntil(() => Shown("GameOverDefaultCanvas"));
        Assert.Equal("Miss 5 Mail Box(es)", Text("Notification"));
    }

    [Fact]
    public void ADeliveryResetsTheMissStreak()
    {
        Do("click Play");
        WaitUntil(() => Shown("Notification"));
        var notification = Host.SceneObjects.First(o => o.name == "Notification").GetComponent<Text>();
        // Clearing the text on each delivery makes the next miss notification visible. Without a
        // reset streak, that notification would read a count above 1.
        Singleton<GameManager>.Instance.CompleteMailBoxEvent += () => notification.text = "";
        Deliver(1);
        WaitUntil(() => notification.text != "");
        Assert.Equal("Miss 1 Mail Box(es)", notification.text);
    }

    [Fact]
    public void GameOverPaysDistanceAndScoreWithTheEarnCoinBonus()
    {
        // Level 100 gives the 50% earn-coin bonus checked below, so the bonus is half the base
        // payout.
        PlayerPrefs.SetInt("PlayerLevel", 100);
        Do("click Play", "wait 2.1");
        Deliver(2);
        WaitUntil(() => Shown("GameOverDefaultCanvas"));
        Assert.Equal("2", Text("OverScore"));
        // Base coins are distance / 100 plus 2 per delivered mailbox, in integer division. A
        // distance of 350 with 2 deliveries gives 3 + 4 = 7, shown as "x7 + 3" and stored as 10.
        var coins = Number(Text("OverDistance")) / 100 + 2 * 2;
        Assert.Equal("x" + coins + " + " + coins / 2, Text("Coin"));
        Assert.Equal(coins + coins / 2, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void DistanceChallengeWinPaysAndContinuePlaysTheNextScene()
    {
        Do("click Challenge", "click DistanceChallenge");
        WaitUntil(() => Shown("GameOverChallengeCanvas"));
        var show = Do("show");
        Assert.Contains("Title: You Won\nMessage: Complete Scene 1\n", show);
        // Winning level 1 of the distance challenge pays 20 coins, and all of them are stored.
        Assert.Contains("EarnCoin: x20\nbutton Continue\nbutton Home\n", show);
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerCoin"));
        // The lookup stays "Score" only because click and wait print nothing. The next scene is
        // expected to be 2.
        Assert.Equal("Scene\\n2", Text(Do("click Continue", "wait 2.1") + "Score"));
    }

    [Fact]
    public void ScoreChallengeWinsAtItsTarget()
    {
        Do("click Challenge", "click ScoreChallenge", "wait 2.1");
        // Twenty deliveries meet the level 1 score target of 20.
        Deliver(20);
        Assert.Contains("Title: You Won\nMessage: Complete Scene 1\nScoreDistance: Score:\nScoreDistanceValue: 20\n", Do("show"));
        // The win raises the stored score level from 1 to 2.
        Assert.Equal(2, ChallengeManager.ScoreLevel);
    }

    [Fact]
    public void ChallengeLossOffersPlayAgainAndRevivalAndPaysNothing()
    {
        Do("click Challenge", "click ScoreChallenge");
        WaitUntil(() => Shown("GameOverChallengeCanvas"));
        Assert.Contains("Title: You Lose\nMessage: Not Complete Mission\nScoreDistance: Score:\nScoreDistanceValue: 0\nEarnCoin: x0\nbutton PlayAgain\nbutton RevivalChallenge\n", Do("show"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoin"));
        // A loss leaves the score level at 1.
        Assert.Equal(1, ChallengeManager.ScoreLevel);
    }

    [Fact]
    public void MenuPausesAndResumeGoesOn()
    {
        Do("click Play", "wait 3");
        var distance = Text("Distance");
        var paused = Do("click Menu", "wait 1", "show");
        Assert.Contains("button Resume", paused);
        Assert.DoesNotContain("button LeftFire", paused);
        Assert.Equal(0f, Time.timeScale);
        // Straight after Resume the distance is unchanged from before the pause. One second later
        // it has moved on.
        Assert.Equal(distance, Text(Do("click Resume") + "Distance"));
        Assert.NotEqual(distance, Text(Do("wait 1") + "Distance"));
    }

    [Fact]
    public void RevivalGoesOnAndTheRunIsCreditedOnce()
    {
        Do("click Play", "wait 2.1");
        // With MaxRevivalTime at 1, the second game over must show no plain Revival button.
        Singleton<GameManager>.Instance.MaxRevivalTime = 1;
        Deliver(1);
        WaitUntil(() => Shown("GameOverDefaultCanvas"));
        Assert.True(PlayerPrefs.GetInt("PlayerCoin") >= 2);
        var revived = Do("click Revival", "wait 0.1", "show");
        Assert.Contains("button LeftFire", revived);
        // The trailing line break makes only a line that is exactly "button Revival" fail the
        // check. A line with a suffix such as " (off)" passes.
        Assert.DoesNotContain("button Revival\n", revived);
        WaitUntil(() => Shown("GameOverDefaultCanvas"));
        Assert.DoesNotContain("button Revival\n", Do("show"));
        // "x7 + 3" splits into 7 and 3 and sums to 10. The stored total must equal that sum.
        var coins = Text("Coin").Split(new[] { 'x', ' ', '+' }, StringSplitOptions.RemoveEmptyEntries).Sum(int.Parse);
        Assert.Equal(coins, PlayerPrefs.GetInt("PlayerCoin"));
    }

    [Fact]
    public void RestartReloadsGamePlayAndHomeFadesHome()
    {
        Do("click Play", "wait 3");
        var first = Singleton<GameManager>.Instance;
        Assert.StartsWith("GamePlay\n", Do("click Menu", "click Restart", "wait 0.1", "show"));
        // The stub's == treats a destroyed object as null, so this passes only if the reload
        // destroyed the first GameManager.
        Assert.True(first == null);
        // Restarting from the pause menu must also undo the pause's time scale of 0.
        Assert.Equal(1f, Time.timeScale);
        Assert.StartsWith("Home\n", Do("wait 2.1", "click Menu", "click Home", "wait 0.1", "show"));
    }

    [Fact]
    public void InventoryOnThePauseMenuOpensTheInventory()
    {
        Assert.StartsWith("Inventory\n", Do("click Play", "wait 3", "click Menu", "click Inventory", "wait 0.1", "show"));
    }

    [Fact]
    public void EscapeAfterGameOverShowsTheHud()
    {
        Do("click Play");
        WaitUntil(() => Shown("GameOverDefaultCanvas"));
        Assert.DoesNotContain("button LeftFire", Do("show"));
        // After game over, Escape brings the HUD back with its fire buttons.
        Assert.Contains("button LeftFire", Do("key Escape", "show"));
    }

    [Fact]
    public void InventoryShowsCoinsAndTheCountdownToTheHour()
    {
        var show = Do("click Store", "wait 0.1", "show");
        // With no coins stored, the inventory is expected to show 1000. The timer shows minutes
        // and seconds left to the hour.
        Assert.Contains("Coin: 1000\nTimer: 59:59\n", show);
    }

    [Fact]
    public void OfficesEarnOnceAnHourNotEveryMinute()
    {
        // Two minutes after buying, the claim button is still off. Another 3480 seconds make a
        // full hour of 3600, after which the office holds 10 coins.
        Do("click Store", "wait 0.1", "click Enterprise", "wait 0.1", "click BuyOffice1", "wait 120");
        Assert.Contains("button ClaimOffice1 (off)", Do("show"));
        Assert.Equal("10", Text(Do("wait 3480") + "Office1Coin"));
    }

    [Fact]
    public void TogglesShowTheirPanels()
    {
        Assert.Contains("button UpgradeLevel", Do("click Store", "wait 0.1", "show"));
        var skins = Do("click NewSkin", "wait 0.1", "show");
        Assert.Contains("toggle SelectSkin1 on", skins);
        Assert.DoesNotContain("button UpgradeLevel", skins);
        Assert.Contains("button BuyOffice1", Do("click Enterprise", "wait 0.1", "show"));
        Assert.Contains("button UpgradeLevel", Do("click Upgrade", "show"));
    }

    [Fact]
    public void UpgradeRaisesTheLevelForItsPrice()
    {
        var show = Do("click Store", "wait 0.1", "click UpgradeLevel", "show");
        // Going from level 1 to 2 costs 100 coins, taking 1000 to 900. The new level shows its own
        // price of 100 and an earn bonus of 1%.
        Assert.Contains("Coin: 900\n", show);
        Assert.Contains("Level: 2\nLevelCoin: 100\nEarnCoin: 1%\n", show);
        // Going home and back shows the spent coins were saved.
        Assert.Contains("Coin: 900\n", Do("click Home", "wait 0.1", "click Store", "wait 0.1", "show"));
    }

    [Fact]
    public void TooFewCoinsShowNotEnoughCoinAndLevel100ShowsMax()
    {
        PlayerPrefs.SetInt("PlayerLevel", 50);
        // Only the first click succeeds: the level reaches 51, whose price of 600 the remaining
        // coins cannot cover.
        var show = Do("click Store", "wait 0.1", "click UpgradeLevel", "click UpgradeLevel", "show");
        Assert.Contains("button CloseNotEnoughCoin", show);
        Assert.Contains("Level: 51\nLevelCoin: 600\n", show);
        PlayerPrefs.SetInt("PlayerLevel", 99);
        PlayerPrefs.SetInt("PlayerCoin", 1000);
        show = Do("click Home", "wait 0.1", "click Store", "wait 0.1", "click UpgradeLevel", "show");
        // Level 100 is the top: the price reads Max, the bonus reaches 50% and the button turns
        // off.
        Assert.Contains("Level: 100\nLevelCoin: Max\nEarnCoin: 50%\nbutton UpgradeLevel (off)\n", show);
    }

    [Fact]
    public void SkinsAreBoughtSelectedAndSpawnInTheNextRun()
    {
        // Skin 3 costs more than the 1000 coins on hand. Skin 2 costs 500, leaving 500.
        Assert.Contains("button CloseNotEnoughCoin", Do("click Store", "wait 0.1", "click NewSkin", "wait 0.1", "click BuySkin3", "show"));
        var show = Do("click CloseNotEnoughCoin", "click BuySkin2", "click SelectSkin2", "show");
        Assert.Contains("Coin: 500\n", show);
        // Selecting skin 2 turns skin 1's toggle off through their shared group.
        Assert.Contains("toggle SelectSkin1 off", show);
        Assert.Contains("toggle SelectSkin2 on", show);
        // The selected skin decides which player object the next run clones.
        Assert.Contains("sprite Player2(Clone)", Do("click Home", "wait 0.1", "click Play", "wait 0.1", "show"));
    }

    [Fact]
    public void OfficesAreBoughtSavedAndPayForHoursAwayUpToTheirEarnCoin()
    {
        // Office 1 is bought and Office 2 cannot be afforded afterwards. The purchase is saved as
        // JSON in the per-test data folder.
        Assert.Contains("button CloseNotEnoughCoin", Do("click Store", "wait 0.1", "click Enterprise", "wait 0.1", "click BuyOffice1", "click BuyOffice2", "show"));
        Assert.Contains("\"IsPurchased\":true", File.ReadAllText(Path.Combine(_dataDir, "Office1.data")));
        foreach (var coins in new[] { "230", "240" })
        {
            Do("click Home", "wait 0.1");
            // InventoryLastOnline holds a DateTime in ToBinary form. Moving it 23 hours back fakes
            // that much time away before the inventory opens.
            PlayerPrefs.SetString("InventoryLastOnline", DateTime.Now.AddHours(-23).ToBinary().ToString());
            // The first pass expects 230, 10 an hour for 23 hours. The second pass stays at 240
            // even though another 23 hours passed.
            Assert.Contains("Office1Coin: " + coins + "\n", Do("click Store", "wait 0.1", "click Enterprise", "wait 0.1", "show"));
        }
        // Claiming adds the 240 to what was left after the purchase, which must therefore have
        // been 500.
        Assert.Contains("Coin: 740\n", Do("click ClaimOffice1", "show"));
        Do("click Home", "wait 0.1");
        PlayerPrefs.SetString("InventoryLastOnline", DateTime.Now.AddHours(-25).ToBinary().ToString());
        // After claiming, 25 hours away still yields only the cap of 240.
        Assert.Contains("Office1Coin: 240\n", Do("click Store", "wait 0.1", "click Enterprise", "wait 0.1", "show"));
    }

    [Fact]
    public void HomeFadesBackHome()
    {
        Assert.StartsWith("Home\n", Do("click Store", "wait 0.1", "click Home", "wait 0.1", "show"));
    }

    [Theory]
    [InlineData(2, 30, 30, 520, 30)]
    [InlineData(10, 110, 100, 4520, 100)]
    public void ChallengeTargetsRisePerLevelAndRewardsStopAt100(int level, int score, int scoreCoin, int distance, int distanceCoin)
    {
        // Both rows fit a score target of 10 × level + 10 and a distance target of 500 × level −
        // 480. Both coin rewards equal the score target but never exceed 100, so level 1 pays 20
        // as in the distance win above.
        PlayerPrefs.SetInt("ScoreLevel", level);
        PlayerPrefs.SetInt("DistanceLevel", level);
        Assert.Equal(new[] { score, scoreCoin, distance, distanceCoin },
            new[] { ChallengeManager.GetScoreLevelValue(), ChallengeManager.GetScoreCoin(), ChallengeManager.GetDistanceLevelValue(), ChallengeManager.GetDistanceCoin() });
    }

    [Theory]
    [InlineData(10, 200, 5f)]
    [InlineData(95, 1000, 47.5f)]
    public void LevelPriceRisesEveryTenLevelsUpTo1000(int level, int price, float earnCoin)
    {
        // These rows, with level 2 at 100 and level 51 at 600 above, fit a price of 100 × (level /
        // 10 + 1) in integer division. The earn bonus fits level / 2 percent: level 10 gives 200
        // and 5, and level 95 gives 1000 and 47.5.
        PlayerPrefs.SetInt("PlayerLevel", level);
        Assert.Equal(price, InventoryManager.LevelCoin);
        Assert.Equal(earnCoin, InventoryManager.EarnCoin);
    }
}
