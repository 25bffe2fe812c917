/*
 * Plays the example's scenes headlessly through Host, which advances frames, runs timed spans,
 * clicks named buttons, presses keys and fires trigger entries, then checks scene names, UI state,
 * saved PlayerPrefs and Console output. Every test starts from the state the constructor resets,
 * because singletons, the object pool, PlayerPrefs and the ad result are static and carry over
 * between tests. Timed checks pair Host.Run(t - Frame) with one Host.Frame() to pin an effect to
 * the exact frame it lands on. Output swaps the process-wide Console.Out, which is why the
 * assembly runs tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.FunctionScripts;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Another script that reads a GameSingleton's Instance before that singleton's Awake.
class ReadsLoaderInAwake : MonoBehaviour
{
    /// <summary>
    /// Discarding the getter still triggers it, so reading Instance here exercises the lookup
    /// before LevelLoader's own Awake has run.
    /// </summary>
    void Awake() => _ = LevelLoader.Instance;
}

// Each test plays scenes that the example builds, through Host's frames and clicks.
public class GameTests
{
    /// <summary>
    /// 1/64 is a power of two, so a float holds it exactly and 0.5f - Frame or 1f - Frame carry no
    /// rounding error into the timing checks.
    /// </summary>
    const float Frame = 1f / 64;

    public GameTests()
    {
        // Host.Quit comes first so no scene object from the last test is alive when the shared
        // state below is wiped.
        Host.Quit();
        PlayerPrefs.DeleteAll();
        GameObjectCache.Instance.Clear();
        // Ads default to finishing; the unfinished-ad theory overrides this per case.
        Advertisement.Result = ShowResult.Finished;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Reads the reward label of star N, so Reward(2) is the "Reward" text found under the "Star2"
    /// image.
    /// </summary>
    static string Reward(int star) => Find<Text>("Reward", Find<Image>("Star" + star)).text;

    static string Output(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally restores the real console even when the action throws, so a failing test
        // does not swallow later output.
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Load("MainMenu");
        Click("Play");
        Assert.Equal("LevelSelect", Scene);
        Click("Back");
        Assert.Equal("MainMenu", Scene);
        Load("Level1");
        var manager = LevelManagerScript.Instance;
        Click("Restart");
        Assert.Equal("Level1", Scene);
        Assert.NotSame(manager, LevelManagerScript.Instance);
        Click("MainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ArrowsShowTheOtherWorldLoopingRound()
    {
        PlayerPrefsManipulator.SaveCoins(40);
        Load("LevelSelect");
        Assert.Equal("40", Find<Text>("Coins").text);
        // Going back from world 1 wraps round to world 2.
        Click("PreviousArrow");
        Assert.False(Find<Button>("NextArrow").interactable);
        // For the 0.5 s transition both arrows are disabled, so clicks cannot stack; the next
        // frame re-enables them.
        Host.Run(0.5f - Frame);
        Assert.False(Find<Button>("PreviousArrow").interactable);
        Host.Frame();
        Assert.True(Find<Button>("NextArrow").interactable);
        Assert.Equal(0f, Find<Image>("World1").color.a);
        Assert.Equal(1f, Find<Image>("World2").color.a);
        // World 2's colour is applied to the arrows and level buttons; world 1's comes back after
        // the wrap.
        var colours = Find<WorldChangingScript>("Worlds").WorldColors;
        Assert.Equal(colours[1], Find<Image>("NextArrow").color);
        Assert.Equal(colours[1], Find<Image>("Level1").color);
        Click("NextArrow");
        Host.Run(0.5f);
        Assert.Equal(1f, Find<Image>("World1").color.a);
        Assert.Equal(colours[0], Find<Image>("PreviousArrow").color);
    }

    [Fact]
    public void LevelButtonLoadsItsLevel()
    {
        var early = new GameObject();
        early.SetActive(false);
        early.AddComponent<ReadsLoaderInAwake>();
        // The object is inactive while components are added, so both Awakes run together on
        // SetActive(true); the assertions require the instance to stay this loader, with no
        // duplicate created.
        var loader = early.AddComponent<LevelLoader>();
        early.SetActive(true);
        Load("LevelSelect");
        Click("Level1");
        Assert.Equal("Level1", Scene);
        Assert.Same(loader, LevelLoader.Instance);
        // Choosing Level1 from LevelSelect records level 1 in the loader.
        Assert.Equal(1, loader.CurrentLevel);
    }

    [Fact]
    public void ShopSpendsTheShownBalanceAndPlayKeepsIt()
    {
        PlayerPrefsManipulator.SaveCoins(40);
        Load("Level1");
        // A 50-coin purchase fails against 40 coins and leaves the shown balance untouched.
        Assert.False(Find<Coins>("ShopCoins").Bought(50));
        Assert.Equal("40", Find<Text>("ShopCoins").text);
        Click("BuyBigDestruction");
        // BigDestruction costs 30 here: 40 - 30 = 10. Returning it refunds the 30.
        Assert.Equal("10", Find<Text>("ShopCoins").text);
        Click("ReturnBigDestruction");
        Assert.Equal("40", Find<Text>("ShopCoins").text);
        Click("BuyBigDestruction");
        // Play commits the shown balance to both GameData and PlayerPrefs and removes the shop.
        Click("Play");
        Assert.Equal(10, GameData.Instance.Coins);
        Assert.Equal(10, PlayerPrefsManipulator.GetCoins());
        Assert.Null(Find<Transform>("Shop"));
    }

    [Fact]
    public void TutorialShowsItsPartsOneByOneOnTheFirstStartOnly()
    {
        Load("Level1");
        var parts = Find<InGameTutorial>("Tutorial").TutorialParts;
        foreach (var part in parts)
        {
            // Exactly one part is active at a time, and each Next advances by one.
            Assert.Equal(new[] { part }, parts.Where(p => p.activeSelf));
            Click("Next");
        }
        Assert.Null(Find<InGameTutorial>("Tutorial"));
        // PlayerPrefs persist within a test, so the second start finds the tutorial already seen.
        Load("Level1");
        Assert.Null(Find<InGameTutorial>("Tutorial"));
    }

    [Fact]
    public void FinishedAdPaysAndRaisesTheReward()
    {
        Load("LevelSelect");
        var reward = Find<Text>("Reward").rectTransform;
        float y = reward.anchoredPosition.y;
        Click("WatchAd");
        // The 100 coins are saved at once, while the Coins label keeps showing 0 until the 1 s
        // animation ends.
        Assert.Equal(100, PlayerPrefsManipulator.GetCoins());
        Assert.Equal("+100", Find<Text>("Reward").text);
        // The label is offset by -50 on the y axis during the animation and is back at y after
        // exactly 1 s.
        Assert.Equal(y - 50, reward.anchoredPosition.y);
        Host.Run(1f - Frame);
        Assert.Equal("0", Find<Text>("Coins").text);
        Host.Frame();
        Assert.Equal(y, reward.anchoredPosition.y);
        Assert.Equal("100", Find<Text>("Coins").text);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void UnfinishedAdShowsAMessageUntil3Point5sAfterTheLatestResult(ShowResult result)
    {
        Advertisement.Result = result;
        Load("LevelSelect");
        var info = Find<Text>("Info");
        Click("WatchAd");
        // The second result arrives at 2 s; the message must last 3.5 s from that click, up to 5.5
        // s in total, so each result restarts the timer.
        Host.Run(2f);
        Click("WatchAd");
        Host.Run(3.5f - Frame);
        Assert.NotEqual("", info.text);
        Host.Frame();
        Assert.Equal("", info.text);
        Assert.Equal(0, PlayerPrefsManipulator.GetCoins());
    }

    [Fact]
    public void SoundSwitchTurnsSoundOffAndOnAndClicksWhileOn()
    {
        Load("MainMenu");
        // Sound starts on, so the first click turns it off and no click sound is logged; the
        // second turns it on and logs the click one frame later.
        Assert.DoesNotContain("Click", Output(() => { Click("Sound"); Host.Frame(); }));
        Assert.Equal("AudioOff", Find<Image>("Icon").sprite.name);
        Assert.Contains("Sound: Click", Output(() => { Click("Sound"); Host.Frame(); }));
        Assert.Equal("AudioOn", Find<Image>("Icon").sprite.name);
    }

    [Fact]
    public void OnlyABoulderCollectsTheStar()
    {
        Load("Level1");
        // A caterpillar entering the star is ignored; only the boulder collects it, after which
        // the star's component is gone.
        Enter("Star", "Worm1");
        Assert.False(LevelManagerScript.Instance.StarCollected);
        Enter("Star", "Boulder");
        Assert.True(LevelManagerScript.Instance.StarCollected);
        Assert.Null(Find<CollectingStar>("Star"));
    }

    [Fact]
    public void BrokenBoulderLeavesParticlesAtItsPlaceAfterOneSecond()
    {
        Load("Level1");
        var boulder = Find<Boulder>("Boulder");
        boulder.DestroyBoudler();
        Host.Run(1f - Frame);
        // A destroyed Unity object compares as false, so these two checks bracket the destruction
        // at exactly 1 s.
        Assert.True(boulder);
        Host.Frame();
        Assert.False(boulder);
        var sparks = Find<Transform>("Sparks").position;
        // Comparing a tuple of x and y leaves z out of the check.
        Assert.Equal((2f, 1f), (sparks.x, sparks.y));
    }

    [Fact]
    public void SaviorInTheGoalIsSavedAndEndsTheLevelWithTheShareSaved()
    {
        Load("Level1");
        Enter("Goal", "Boulder");
        Assert.NotNull(Find<Collider2D>("Goal"));
        // The boulder entering the goal leaves its collider in place; a caterpillar is marked
        // Saved, the collider is removed and the share saved gives one star.
        Enter("Goal", "Worm1");
        Assert.True(Find<Animator>("Worm1").GetBool("Saved"));
        Assert.Null(Find<Collider2D>("Goal"));
        Assert.Equal(1, EndScreenView.Instance.GetStars());
    }

    [Fact]
    public void EndScreenRatesSavesPaysAndLeads()
    {
        Load("LevelSelect");
        // Entering through LevelSelect makes this level 1, so its keys are the ones checked below.
        Click("Level1");
        Enter("Star", "Boulder");
        var end = EndScreenView.Instance;
        end.LevelEnd(1f);
        Host.Run(1f);
        Assert.Equal(0f, end.transform.localPosition.x);
        Assert.Equal(end.DoneColor, Find<Image>("Star3").color);
        // A full save plus the collected star earns all three stars, stored as 7, and 150 coins,
        // 50 per star.
        Assert.Equal(7, PlayerPrefsManipulator.GetStarsByLevel(1));
        Assert.Equal(1, PlayerPrefs.GetInt("Done1"));
        Assert.Equal(150, PlayerPrefsManipulator.GetCoins());
        Assert.Equal("+50", Reward(1));
        // Next moves to Level2; Restart then reloads Level2, not Level1.
        Click("NextButton");
        Assert.Equal("Level2", Scene);
        Click("RestartButton");
        Assert.Equal("Level2", Scene);
        Click("MenuButton");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void WormStarNeedsMoreThan95PercentAndAReplayPaysOnlyNewStars()
    {
        Load("Level1");
        var end = EndScreenView.Instance;
        end.LevelEnd(0.95f);
        Host.Run(1f);
        // 0.95 is not above the threshold, so only one star; 0.96 earns the caterpillar star.
        Assert.Equal(1, end.GetStars());
        end.LevelEnd(0.96f);
        Host.Run(1f);
        Assert.Equal(2, end.GetStars());
        Assert.Equal(new[] { "+50", "+0", "+0" }, new[] { Reward(1), Reward(2), Reward(3) });
        // The replay pays only its newly earned star, so the total is 100, not 150.
        Assert.Equal(100, PlayerPrefsManipulator.GetCoins());
    }

    [Fact]
    public void DefeatFliesInAndSavesNothing()
    {
        Load("Level1");
        EndScreenView.Instance.LevelEnd(0);
        Host.Run(1f);
        Assert.Equal(0f, Find<Text>("Defeat").rectTransform.anchoredPosition.x);
        Assert.Null(Find<Transform>("Ratings"));
        // Level1 was loaded directly, not chosen in LevelSelect, so the keys checked are those of
        // level 0; a defeat writes none of them.
        Assert.Equal(0, PlayerPrefsManipulator.GetStarsByLevel(0));
        Assert.False(PlayerPrefs.HasKey("Done0"));
        Assert.Equal(0, PlayerPrefsManipulator.GetCoins());
    }

    [Fact]
    public void OneGameDataKeepsTheBalanceAcrossScenes()
    {
        PlayerPrefsManipulator.SaveCoins(25);
        Load("LevelSelect");
        var data = GameData.Instance;
        data.AddCoins(5);
        // A second GameData evaluates false, meaning it is destroyed while the first instance is
        // kept.
        Assert.False(new GameObject().AddComponent<GameData>());
        Load("Level1");
        Assert.Same(data, GameData.Instance);
        // 25 + 5 = 30, both in memory and in PlayerPrefs, after the scene change.
        Assert.Equal(30, data.Coins);
        Assert.Equal(30, PlayerPrefsManipulator.GetCoins());
    }

    [Fact]
    public void BlockFactoryMakesANewCopyEachCall()
    {
        Load("Level1");
        var block = BlockFactory.Instance.GetBlock();
        Assert.NotNull(block);
        Assert.NotSame(block, BlockFactory.Instance.GetBlock());
        // Each call returns a fresh block, distinct from the one already placed in the scene.
        Assert.NotSame(block, Find<Block>("Block"));
    }

    [Fact]
    public void AnimatorTestKeysDriveTheCaterpillar()
    {
        Load("Level1");
        var animator = Find<Animator>("Worm1");
        // Q and W in one frame set GameStarted and Scare; E swaps Scare for Death; R sets Saved.
        Host.Press(KeyCode.Q);
        Host.Press(KeyCode.W);
        Host.Frame();
        Assert.True(animator.GetBool("GameStarted") && animator.GetBool("Scare"));
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(!animator.GetBool("Scare") && animator.GetBool("Death"));
        Host.Press(KeyCode.R);
        Host.Frame();
        Assert.True(animator.GetBool("Saved"));
    }

    [Fact]
    public void GuiOffsetingPlacesFromScaleAndOrder()
    {
        Load("Level1");
        var item = Find<GUIOffseting>("BuyBigDestruction");
        item.poradi = 2;
        Host.Run(0.1f);
        // With poradi 2 the y position is 0.2 + 2 × 0.305 = 0.81, checked to 4 decimals.
        Assert.Equal(0.8f, item.transform.position.x, 4);
        Assert.Equal(0.2f + 2 * 0.305f, item.transform.position.y, 4);
    }

    [Fact]
    public void StarSpins100DegreesASecond()
    {
        Load("Level1");
        var star = Find<Rotate>("Star").transform;
        float y = star.eulerAngles.y;
        Host.Run(1f);
        // The check assumes the start angle stays below 260, so adding 100 does not wrap past 360.
        Assert.Equal(y + 100, star.eulerAngles.y, 3);
    }

    [Fact]
    public void ReporterGuiDrawsTheLogEachPass()
    {
        Load("MainMenu");
        Debug.Log("hello");
        // The logged line is drawn in the next GUI pass as "[log] hello".
        Assert.Contains("[log] hello", Output(() => Host.Frame()));
    }

    [Fact]
    public void PlayServicesObjectStaysThroughSceneLoads()
    {
        Load("MainMenu");
        var handler = Find<GooglePlayHandler>("GooglePlay");
        Load("LevelSelect");
        // True means the handler was not destroyed by the load.
        Assert.True(handler);
    }

    [Fact]
    public void PoolReusesFreedObjectsAndForgetsRemovedOnes()
    {
        var cache = GameObjectCache.Instance;
        var spark = cache.Get("Spark");
        Assert.NotSame(spark, cache.Get("Spark"));
        // A returned object is the next one handed out for its key; after Remove it is never
        // handed out again, and Clear drops every pooled object.
        cache.Return(spark);
        Assert.Same(spark, cache.Get("Spark"));
        cache.Return(spark);
        cache.Remove(spark);
        Assert.NotSame(spark, cache.Get("Spark"));
        var other = cache.Get("Other");
        cache.Return(other);
        cache.Clear();
        Assert.NotSame(other, cache.Get("Other"));
    }

    [Fact]
    public void HasFlagNeedsEveryBitAndRejectsABadFlag()
    {
        // Every bit of the flag must be set; a null value gives false, a null flag throws, and a
        // flag of a different enum type throws ArgumentException.
        Assert.True(EnumExtensions.HasFlag(AttributeTargets.Class | AttributeTargets.Method, AttributeTargets.Method));
        Assert.False(EnumExtensions.HasFlag(AttributeTargets.Class, AttributeTargets.Method));
        Assert.False(EnumExtensions.HasFlag(null, StarType.Done));
        Assert.Throws<ArgumentNullException>(() => EnumExtensions.HasFlag(StarType.Done, null));
        Assert.Throws<ArgumentException>(() => EnumExtensions.HasFlag(StarType.Done, PowerUpType.FasterWorms));
    }

    [Fact]
    public void HelpersInvokeByMethodFindAncestorsAndChangeAlpha()
    {
        Assert.Equal(0.5f, Color.white.ChangeAlpha(0.5f).a);
        Load("LevelSelect");
        var scroller = Find<LevelScrollerController>("Scroller");
        Assert.Same(Find<WorldChangingScript>("Worlds"), scroller.GetComponentInAncestor<WorldChangingScript>());
        // The search starts at the component's own object, and gives null when no ancestor has the
        // type.
        Assert.Same(scroller, scroller.GetComponentInAncestor<LevelScrollerController>());
        Assert.Null(scroller.GetComponentInAncestor<AdManager>());
        Load("Level1");
        var boulder = Find<Boulder>("Boulder");
        boulder.InvokeRepeating(boulder.DestroyBoudler, 1f, 1f);
        Assert.True(boulder.IsInvoking(boulder.DestroyBoudler));
        boulder.CancelInvoke(boulder.DestroyBoudler);
        Assert.False(boulder.IsInvoking(boulder.DestroyBoudler));
        boulder.Invoke(boulder.DestroyBoudler, 0.5f);
        Host.Run(0.5f);
        // Once the delayed DestroyBoudler has run, a "Destroy" invoke is pending, which matches
        // the one-second removal tested above.
        Assert.True(boulder.IsInvoking("Destroy"));
    }

    [Fact]
    public void SceneSingletonMakesOneWhenMissingAndFindsTheNewSceneOne()
    {
        Load("MainMenu");
        // MainMenu has no BlockFactory, so Instance creates one named after the type; in Level1 it
        // finds the scene's own factory instead.
        var made = BlockFactory.Instance;
        Assert.Equal("BlockFactory", made.name);
        Load("Level1");
        Assert.NotSame(made, BlockFactory.Instance);
        Assert.Same(Find<Transform>("BlockFactory"), BlockFactory.Instance.CachedTransform);
    }
}
