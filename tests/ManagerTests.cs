/*
 * Tests of the manager scene through its buttons and frames: rounds started with start, perfect
 * and good taps by height, misses costing power, level-ups, game over with the saved and posted
 * record, and one rewarded continue. Each test starts from GameTest's fresh state.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
    static manager game => Scene.game;

    static void StartRound()
    {
        Scene.Manager();
        Scene.Type("start");
    }

    /// <summary>A perfect tap, then misses until power is below 0, then the frames that end the round.</summary>
    static void PlayToGameOver()
    {
        // The perfect puts 0.2 on the bar and scores 2. The two late arrows then use up the power,
        // and two frames let the game see them.
        Tap(managerLanes, 2, 0);
        Place(managerLanes, 0, -0.7f);
        Place(managerLanes, 1, -0.7f);
        Scene.Type("2");
    }

    [Fact]
    public void StartUpShowsTheSavedRecordSignsInAndPostsIt()
    {
        Scene.Manager();
        Assert.Equal("0", game.highscore.text);
        // The record goes to the file, which Engine.Reset leaves in place, so the second start-up
        // reads 7 back. With PLAY_GAMES_SIGNIN unset, the stub signs in, and start-up is expected
        // to post the record.
        PlayerPrefs.SetFloat("record", 7);
        Engine.Reset();
        Scene.Manager();
        Assert.Equal("7", game.highscore.text);
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 7", Printed(Social.ShowLeaderboardUI));
    }

    [Fact]
    public void StartingARoundResetsItAndShowsThePlayUi()
    {
        StartRound();
        // Five goods score 5 and raise the level. The second start is expected to reset score and
        // power to 0, and velo and valorNivel to 5 and 5.
        for (int i = 0; i < 5; i++) Tap(managerLanes, 0, 0.3f);
        Scene.Type("1");
        Scene.Type("start");
        Scene.Type("1");
        Assert.Equal("0", game.scoreText.text);
        Assert.Equal(0, game.powerbar.value);
        Assert.Equal(5f, Private<float>(game, "velo"));
        Assert.Equal(5, Private<int>(game, "valorNivel"));
        Assert.True(game.rola.activeSelf);
        Assert.False(game.menu.activeSelf);
        Assert.True(game.continuebutton.activeSelf);
        Assert.Equal("dance", game.neneanim.state);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void PlaySpawnsArrowsOnTheTimerAndTheyFall()
    {
        StartRound();
        Scene.Type("1");
        var arrow = managerLanes.SelectMany(lane => lane).Single();
        // After the first frame, one arrow is expected in the lanes and Timer is expected to be
        // between 0 and 5.
        Assert.InRange(Private<float>(game, "Timer"), 0, 5);
        Scene.Type("10");
        Assert.True(arrow.transform.position.y < Scene.prefabs[0].position.y);
        Assert.Equal("0", game.scoreText.text);
    }

    [Fact]
    public void ATapLevelWithTheTargetIsPerfect()
    {
        StartRound();
        Tap(managerLanes, 2, 0);
        // The tapped arrow leaves its list at once, while the score and bars are checked only
        // after a frame.
        Assert.Empty(manager.leftArrows);
        Scene.Type("1");
        Assert.Equal("2", game.scoreText.text);
        Assert.Equal(0.2f, game.powerbar.value);
        Assert.Equal(0.2f, game.powerbar2.value);
        Assert.Equal("perfect", Material(2));
        Assert.Equal(1, Scene.particles[2].emitted);
        Tap(managerLanes, 3, 0.04f);
        Assert.Equal("perfect", Material(3));
    }

    [Fact]
    public void TapsWithinHalfAboveOrBelowAreGood()
    {
        StartRound();
        Tap(managerLanes, 0, 0.5f);
        Tap(managerLanes, 1, -0.5f);
        Tap(managerLanes, 3, 0.3f);
        Scene.Type("1");
        // Three goods give 1 point and 0.2 on the bar each: score 3, bar 0.6.
        Assert.Equal("3", game.scoreText.text);
        Assert.Equal(0.6f, game.powerbar.value, 0.0001f);
        Assert.Equal(new[] { "good", "good", "good" }, new[] { Material(0), Material(1), Material(3) });
    }

    [Fact]
    public void TapsWithNoArrowOrOutsideTheWindowChangeNothing()
    {
        StartRound();
        Scene.Type("left");
        Place(managerLanes, 0, 0.6f);
        Place(managerLanes, 1, -0.55f);
        Scene.Type("up");
        Scene.Type("down");
        Assert.Single(manager.upArrows);
        Assert.Single(manager.downArrows);
        Scene.Type("1");
        Assert.Equal("0", game.scoreText.text);
        Assert.All(Enumerable.Range(0, 4), lane => Assert.Null(Material(lane)));
    }

    [Fact]
    public void PowerStopsAtFive()
    {
        StartRound();
        // Six perfects would give power 6 if nothing capped it. With the cap at 5 the bar shows 1,
        // and one miss then shows 0.8, where 6 minus 1 would still show 1.
        for (int i = 0; i < 6; i++) Tap(managerLanes, 2, 0);
        Scene.Type("2");
        Assert.Equal(1f, game.powerbar.value);
        Place(managerLanes, 0, -0.7f);
        Scene.Type("2");
        Assert.Equal(0.8f, game.powerbar.value, 0.0001f);
    }

    [Fact]
    public void AMissCostsPowerAndAtZeroTheRoundGoesOn()
    {
        StartRound();
        // One perfect and one miss leave the bar at 0, and the round is still expected to go on;
        // it ends only once the power drops below that.
        Tap(managerLanes, 2, 0);
        var late = Place(managerLanes, 0, -0.7f);
        Scene.Type("2");
        Assert.DoesNotContain(late, manager.upArrows);
        Assert.Equal("late", Material(0));
        Assert.Equal(0, game.powerbar.value);
        Assert.True(game.start);
        Assert.False(game.menu.activeSelf);
    }

    [Fact]
    public void ScoringFiveLevelsUpDownToAOneSecondGap()
    {
        StartRound();
        // Each pass scores 5 goods. Over nine passes valorNivel climbs from 5 to 50 in steps of 5,
        // while velo drops 0.5 a level from 5 to 1 after eight passes and then stays at 1.
        for (int level = 1; level <= 9; level++)
        {
            for (int i = 0; i < 5; i++) Tap(managerLanes, 0, 0.3f);
            Scene.Type("1");
            if (level == 1) Assert.Equal(4.5f, Private<float>(game, "velo"));
        }
        Assert.Equal(1f, Private<float>(game, "velo"));
        Assert.Equal(50, Private<int>(game, "valorNivel"));
    }

    [Fact]
    public void APerfectThatJumpsOverAThresholdLevelsUpOnce()
    {
        StartRound();
        // Four goods make 4, then a perfect makes 6, past 5. That is one level-up to valorNivel 10
        // and velo 4.5, not two. Four more goods reach 10 and the next level.
        for (int i = 0; i < 4; i++) Tap(managerLanes, 0, 0.3f);
        Scene.Type("1");
        Tap(managerLanes, 2, 0);
        Scene.Type("1");
        Assert.Equal(10, Private<int>(game, "valorNivel"));
        Assert.Equal(4.5f, Private<float>(game, "velo"));
        for (int i = 0; i < 4; i++) Tap(managerLanes, 0, 0.3f);
        Scene.Type("1");
        Assert.Equal(15, Private<int>(game, "valorNivel"));
        Assert.Equal(4f, Private<float>(game, "velo"));
    }

    [Fact]
    public void GameOverClearsTheArrowsAndSavesTheRecord()
    {
        // PlayToGameOver leaves score 2, which beats the empty record. The 2 is expected on
        // screen, in the leaderboard and, after a restart, read back from the file.
        StartRound();
        PlayToGameOver();
        Assert.False(game.start);
        Assert.All(Scene.lanes, lane => Assert.Empty(GameObject.FindGameObjectsWithTag(lane)));
        Assert.All(managerLanes, Assert.Empty);
        Assert.Equal("idle", game.neneanim.state);
        Assert.Equal(0f, Private<float>(game, "power"));
        Assert.Equal("2", game.highscore.text);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 2", Printed(Social.ShowLeaderboardUI));
        Assert.False(game.rola.activeSelf);
        Assert.True(game.menu.activeSelf);
        Engine.Reset();
        Scene.Manager();
        Assert.Equal("2", game.highscore.text);
    }

    [Fact]
    public void ALowerScoreLeavesTheRecord()
    {
        // A record of 10 outlasts the round's 2.
        PlayerPrefs.SetFloat("record", 10);
        StartRound();
        PlayToGameOver();
        Assert.Equal("10", game.highscore.text);
        Assert.Equal(10, PlayerPrefs.GetFloat("record"));
    }

    [Fact]
    public void TheBoardShowsTheLeaderboardSignedInAndAnErrorOtherwise()
    {
        Scene.Manager();
        // Start-up posted the record 0, so the board prints it. With sign-in declined, nothing is
        // posted or printed, and the score text is expected to read error.
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 0", Printed(() => Scene.Type("board")));
        Engine.Reset();
        System.Environment.SetEnvironmentVariable("PLAY_GAMES_SIGNIN", "decline");
        Scene.Manager();
        Assert.DoesNotContain("leaderboard", Printed(() => Scene.Type("board")));
        Assert.Equal("error", game.scoreText.text);
    }

    [Fact]
    public void AVideoClosedBeforeItsRewardLeavesTheMenuAndContinueUp()
    {
        // With REWARDED_VIDEO=close, the stub's Show fires no reward, so continue is expected to
        // leave the game-over menu up.
        System.Environment.SetEnvironmentVariable("REWARDED_VIDEO", "close");
        StartRound();
        PlayToGameOver();
        Scene.Type("continue");
        Assert.True(game.menu.activeSelf);
        Assert.True(game.continuebutton.activeSelf);
    }

    [Fact]
    public void ContinueResumesTheRoundOnceWithItsScore()
    {
        StartRound();
        PlayToGameOver();
        // The first continue, after a reward, resumes with score 2. After a second game over,
        // continue is expected to do nothing and its button stays hidden.
        Scene.Type("continue");
        Assert.True(game.rola.activeSelf);
        Assert.Equal("dance", game.neneanim.state);
        Assert.False(game.menu.activeSelf);
        Assert.False(game.continuebutton.activeSelf);
        Scene.Type("1");
        Assert.True(game.start);
        Assert.Equal("2", game.scoreText.text);
        Place(managerLanes, 0, -0.7f);
        Scene.Type("2");
        Scene.Type("continue");
        Assert.False(game.start);
        Assert.False(game.rola.activeSelf);
        Assert.True(game.menu.activeSelf);
        Assert.False(game.continuebutton.activeSelf);
    }
}
