/*
 * Plays whole games through the player's commands. It checks GameManager, GameDirection, UserData,
 * CacheData and the logged sound, scene and platform lines. PlayTest supplies the shared way into
 * a game (Play) and out of it (TimeUp, ToResult), plus a Run that fails on any [player] line; both
 * test classes build on it. GameTests covers start and help, jumping, scoring through the active
 * hoop's three gates, pause, the continue offer, the ad requested in each scene, the End rules for
 * each game type, and the time limit.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Helpers of GameTests and BallTests: the player's way into a game and out of it.</summary>
public abstract class PlayTest : GameTest
{
    /// <summary>
    /// The singletons are read on each use, so after a scene reload these give the new scene's
    /// instances.
    /// </summary>
    protected static GameManager GM { get { return GameManager.Instance; } }
    protected static GameDirection Dir { get { return GameDirection.Instance; } }
    /// <summary>
    /// The ball is looked up by the MainBall tag each time, which throws where no tagged ball
    /// exists.
    /// </summary>
    protected static Rigidbody2D Ball { get { return GameObject.FindWithTag("MainBall").GetComponent<Rigidbody2D>(); } }
    /// <summary>
    /// Regex.Escape makes brackets and parentheses literal, so this counts exact, non-overlapping
    /// occurrences in all output since the last Clear.
    /// </summary>
    protected int Count(string line) { return Regex.Matches(Output, Regex.Escape(line)).Count; }

    /// <summary>The player's commands; each must reach its object.</summary>
    protected new void Run(params string[] commands)
    {
        GameTest.Run(commands);
        // Any [player] line kept in the output since the last Clear fails the test, including
        // lines from earlier Run calls.
        Assert.DoesNotContain("[player]", Output);
    }

    /// <summary>Title, StartButton, the help pressed: the game is on.</summary>
    protected void Play()
    {
        Start();
        // The help layer must be clicked before play begins; a tap alone does not start it, as J10
        // shows.
        Run("click StartButton", "wait 1", "click HelpLayer", "wait 0.5");
    }

    /// <summary>The time runs out and the ball lands.</summary>
    protected void TimeUp() { Run("wait 30", "enter Ground"); }

    /// <summary>A game with the given goals, then the Result screen.</summary>
    protected void ToResult(int goals = 0)
    {
        Play();
        for (int i = 0; i < goals; i++)
        {
            // A goal switches the active hoop from 1 (right) to −1 (left), so consecutive goals
            // alternate hoops, and each needs Top, Middle and Bottom entered in order.
            var hoop = Dir.ActiveGoal == 1 ? "RightGoal/" : "LeftGoal/";
            Run("enter " + hoop + "Top", "enter " + hoop + "Middle", "enter " + hoop + "Bottom");
        }
        TimeUp();
        // Result loads between 0.9 and 1.4 s after the ball lands (see J14), so 1.5 s is enough.
        Run("wait 1.5");
    }
}

/// <summary>J10–J14 and J23 through the player, then the rules of GameManager.End and GameDirection.</summary>
public class GameTests : PlayTest
{
    /// <summary>
    /// This is true while any looping AudioSource plays, which these tests treat as the background
    /// music.
    /// </summary>
    static bool BgmPlaying { get { return Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()).Any(a => a.loop && a.isPlaying); } }

    [Fact]
    public void J10_GameStartAndHelp()
    {
        Start();
        Run("click StartButton", "wait 1");
        Assert.True(Find<Canvas>("GameHelp").enabled);
        // During the help, a tap neither starts play nor jumps.
        Run("wait 1", "tap");
        Assert.False(GM.IsPlayingGame);
        Assert.DoesNotContain("[se] SE_Jump", Output);
        Run("click HelpLayer", "wait 0.5");
        Assert.True(GM.IsPlayingGame);
        Assert.Null(GameObject.Find("GameHelp"));
        TimeUp();
        Run("wait 1.5", "click Retry", "wait 1");
        // Searching after the Result line checks that Retry reloads Game; the help is then skipped
        // and play starts at once.
        Assert.Contains("[scene] Game loaded", Output.Substring(Output.IndexOf("[scene] Result loaded")));
        Assert.False(Find<Canvas>("GameHelp").enabled);
        Assert.True(GM.IsPlayingGame);
    }

    [Fact]
    public void J11_Jump()
    {
        Start();
        UserData.setCurrentBall(3);
        Run("click StartButton", "wait 1", "click HelpLayer", "wait 0.5");
        Assert.Equal("main_ball_3", Ball.GetComponent<SpriteRenderer>().sprite.name);
        Clear();
        // y 1100 lies in the ignored top 80 px, so this touch makes no jump.
        Run("touch began 320 1100");
        Assert.Equal(0, Count("[se] SE_Jump"));
        // The tap jumps once, and the drag that follows adds no further jump; the ball moves
        // right.
        Run("tap", "touch moved 320 568", "touch moved 320 568", "frames 1");
        Assert.Equal(1, Count("[se] SE_Jump"));
        Assert.True(Ball.transform.position.x > 0 && Ball.velocity.x > 0);
        Run("tap");
        Assert.Equal(2, Count("[se] SE_Jump"));
    }

    [Fact]
    public void J12_ScoreThroughHoop()
    {
        Play();
        int coins = UserData.TotalCoin;
        Clear();
        Run("enter RightGoal/Top", "enter RightGoal/Middle", "enter RightGoal/Bottom");
        // One goal gives one point and one coin on both labels, and switches the active hoop to
        // the left (−1), removing the right gates.
        Assert.Equal(1, GM.GetScore());
        Assert.Equal(coins + 1, GM.GetCoin());
        Assert.Equal("1", Find<UILabel>("ScoreLabel").text);
        Assert.Equal("1", Find<UnityEngine.UI.Text>("GameScoreLabel").text);
        Assert.Equal((coins + 1).ToString(), Find<UnityEngine.UI.Text>("GameCoinLabel").text);
        Assert.Contains("[se] SE_Swish", Output);
        Assert.Contains("[se] SE_Coin", Output);
        Assert.Equal(-1, Dir.ActiveGoal);
        Assert.Null(GameObject.Find("RightGoal/Top"));
        Assert.NotNull(GameObject.Find("LeftGoal/Top"));
        // Landing after the switch sends the ball left at −5.
        Run("enter Ground");
        Assert.Equal(-5f, Ball.velocity.x);
        // hoop and board wobble when the ball comes from above
        Ball.transform.position = new Vector3(-4, 3, 3);
        Run("enter LeftGoal/Rim", "frames 2");
        Assert.NotEqual(0f, GameObject.Find("LeftGoal/Net").transform.eulerAngles.z);
        Ball.transform.position = new Vector3(-4, 3, 3);
        Ball.velocity = new Vector2(0, -30);
        Run("enter LeftGoal/CheckTotal", "frames 2");
        Assert.NotEqual(0f, GameObject.Find("LeftGoal/Board").transform.eulerAngles.z);
    }

    [Fact]
    public void J13_Pause()
    {
        Play();
        Run("tap");
        Clear();
        Run("click PauseButton");
        var at = Ball.transform.position;
        // While paused, the time scale is 0, the ball stays where it was, taps are ignored, ad
        // 10000 is requested and the music stops.
        Run("wait 1", "tap");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, Ball.transform.position);
        Assert.True(GM.IsPauseGame);
        Assert.NotNull(GameObject.Find("PauseUI/PauseCanvas"));
        Assert.Contains("[android] updateAd(10000)", Output);
        Assert.DoesNotContain("[se] SE_Jump", Output);
        Assert.False(BgmPlaying);
        Clear();
        // Resuming restores time scale 1 and the music, and requests ad 3 again.
        Run("click ResumeButton", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GM.IsPauseGame);
        Assert.Null(GameObject.Find("PauseUI/PauseCanvas"));
        Assert.Contains("[android] updateAd(3)", Output);
        Assert.True(BgmPlaying);
        // The app-level pause command opens the same pause canvas.
        Run("pause");
        Assert.NotNull(GameObject.Find("PauseUI/PauseCanvas"));
        Run("resume", "click BackTitleButton", "wait 1");
        Assert.Contains("[scene] Title loaded", Output);
    }

    [Fact]
    public void J14_GameEndAndContinue()
    {
        Play();
        Run("enter RightGoal/Top", "enter RightGoal/Middle", "enter RightGoal/Bottom");
        // The movie ad is reported ready before time runs out, and with it the end shows the
        // continue offer and the native ad.
        Run("send NativeManager PreparedMovieAd x");
        TimeUp();
        Assert.NotNull(GameObject.Find("VideoUI/VideoCanvas"));
        Assert.Contains("[android] showNativeAd(true)", Output);
        Run("click YesButton");
        Assert.Contains("[android] showMovieAd()", Output);
        // A finished ad followed by the reward callback cancels the end and resumes play, which
        // the jump below confirms.
        Run("send NativeManager FinishedPlayingMovieAd true", "send GameManager OnFinishVideoReward");
        Assert.False(Dir.IsEndGame);
        Assert.True(GM.IsPlayingGame);
        Clear();
        Run("tap", "exit Ground");
        Assert.Contains("[se] SE_Jump", Output);
        TimeUp();
        // The second end makes no offer.
        Assert.Null(GameObject.Find("VideoUI/VideoCanvas"));
        // Result loads between 0.9 and 1.4 s after the ball lands.
        Run("wait 0.9");
        Assert.DoesNotContain("[scene] Result loaded", Output);
        Run("wait 0.5");
        Assert.Contains("[scene] Result loaded", Output);
        // The single goal's score is kept across the continue and saved as the best.
        Assert.Equal(1, UserData.HighScore);
        Assert.Equal(21, UserData.TotalCoin);
        Assert.Equal(1, CacheData.Entity.CurrentScore);
        Assert.True(CacheData.Entity.IsNewRecored);
    }

    [Theory]
    [InlineData("NoButton", null)]
    [InlineData("YesButton", "false")]
    public void ContinueOffer_NoOrUnfinishedAd_GoesToResult(string button, string finished)
    {
        // Declining the offer, or an ad reported unfinished, leads straight to Result.
        Play();
        Run("send NativeManager PreparedMovieAd x");
        TimeUp();
        Run("click " + button);
        if (finished != null) Run("send NativeManager FinishedPlayingMovieAd " + finished);
        Run("wait 1.5");
        Assert.Contains("[scene] Result loaded", Output);
    }

    [Fact]
    public void J23_AdsPerScene()
    {
        Start();
        // Each scene requests its own ad: 0 on the title, 3 in play, 4 plus optional ad 1 on
        // Result, then 0 plus the ranking ad back on the title.
        Assert.Contains("[android] updateAd(0)", Output);
        Clear();
        Run("click StartButton", "wait 1", "click HelpLayer");
        Assert.Contains("[android] updateAd(3)", Output);
        Assert.DoesNotContain("showOptional", Output);
        Clear();
        TimeUp();
        Run("wait 1.5");
        Assert.Contains("[android] updateAd(4)", Output);
        Assert.Contains("[android] showOptionalAd(1)", Output);
        Clear();
        Run("click BackTitle", "wait 1");
        Assert.Contains("[android] updateAd(0)", Output);
        Assert.Contains("[android] showOptionalAdRank()", Output);
    }

    // ------------------------------------------------------------------ GameManager.End

    [Theory]
    [InlineData(5, 7, 7, true)]
    [InlineData(5, 5, 5, false)]
    [InlineData(5, 3, 5, false)]
    public void End_Mini_BestOnlyRises_NewRecordOnlyWhenHigher(int best, int score, int newBest, bool isNew)
    {
        Play();
        // With a best of 5, a score of 7 raises it and is new; 5 ties and is not new; 3 leaves the
        // best at 5. The score itself is stored and reported in every case.
        UserData.HighScore = best;
        GM.AddScore(score);
        GM.End(true);
        Assert.Equal(newBest, UserData.HighScore);
        Assert.Equal(isNew, CacheData.Entity.IsNewRecored);
        Assert.Equal(score, CacheData.Entity.CurrentScore);
        Assert.Contains("[android] reportScore(" + score + ")", Output);
    }

    [Fact]
    public void End_OnlyTheFirstCallCounts()
    {
        Play();
        GM.AddScore(2);
        GM.AddCoin(1);
        GM.End(true);
        // These later points and coins come after the first End, so they are not saved: play count
        // stays 1 and Result loads once.
        GM.AddScore(8);
        GM.AddCoin(8);
        GM.End(true);
        Assert.Equal(2, UserData.HighScore);
        Assert.Equal(1, UserData.TotalCoin);
        Assert.Equal(2, CacheData.Entity.CurrentScore);
        Assert.Equal(1, UserData.PlayCount);
        Run("wait 3");
        Assert.Equal(1, Count("[scene] Result loaded"));
    }

    [Theory]
    [InlineData(true, 3)]
    [InlineData(false, 0)]
    public void End_LevelSelect_ScoreIsStageWhenClearedElseZero(bool clear, int score)
    {
        Setting("_gameType", GameType.LevelSelect);
        Setting("StageNum", 3);
        Start();
        CacheData.Entity.StageNo = 3;
        SceneNavigator.Instance.MoveSceneFade("Game");
        Run("wait 1", "click HelpLayer", "wait 0.5");
        // In level select, the stored score and best are the stage number 3 on a clear and 0
        // otherwise, whatever AddScore added; the clear is reported only on a clear.
        GM.AddScore(9);
        GM.End(clear);
        Assert.Equal(score, CacheData.Entity.CurrentScore);
        Assert.Equal(score, UserData.HighScore);
        Assert.Equal(clear, CacheData.Entity.IsClear);
        Assert.Equal(clear, Output.Contains("[android] reportClearStageNo(3)"));
    }

    [Theory]
    [InlineData(6, 6, true)]
    [InlineData(3, 4, false)]
    public void End_ModeSelect_BestPerStageOnlyRises(int score, int best, bool isNew)
    {
        Setting("_gameType", GameType.ModeSelect);
        Setting("StageNum", 3);
        Start();
        // Bests are kept per stage, keyed by the stage number as a string; only stage 2's entry
        // may change.
        UserData.HighScoreDict["1"] = 9;
        UserData.HighScoreDict["2"] = 4;
        CacheData.Entity.StageNo = 2;
        SceneNavigator.Instance.MoveSceneFade("Game");
        Run("wait 1", "click HelpLayer", "wait 0.5");
        // A score of 6 beats 4 and is new, while 3 leaves 4; the report carries both stage and
        // score.
        GM.AddScore(score);
        GM.End(true);
        Assert.Equal(best, UserData.HighScoreDict["2"]);
        Assert.Equal(9, UserData.HighScoreDict["1"]);
        Assert.Equal(isNew, CacheData.Entity.IsNewRecored);
        Assert.Contains("[android] reportScore(2, " + score + ")", Output);
    }

    // ------------------------------------------------------------------ GameDirection

    [Theory]
    [InlineData("enter RightGoal/Middle", "enter RightGoal/Top", "enter RightGoal/Bottom")]
    [InlineData("enter RightGoal/Top", "enter RightGoal/Bottom")]
    [InlineData("enter RightGoal/Top", "exit RightGoal/Top", "enter RightGoal/Middle", "enter RightGoal/Bottom")]
    [InlineData("enter RightGoal/Top", "enter RightGoal/Middle", "exit RightGoal/Middle", "enter RightGoal/Bottom")]
    [InlineData("enter RightGoal/Wall", "enter RightGoal/Middle", "enter RightGoal/Bottom")]
    public void Gates_WrongOrderOrExit_ScoresNothing(params string[] commands)
    {
        Play();
        // Gates out of order, a skipped Middle, leaving a gate before the next one, or touching
        // Wall first: none of these score, and the right hoop stays active.
        Run(commands);
        Assert.Equal(0, GM.GetScore());
        Assert.Equal(1, Dir.ActiveGoal);
    }

    [Fact]
    public void Gates_OnlyTheActiveHoopsAreActive()
    {
        Play();
        // At first only the right hoop's gates exist.
        foreach (var gate in new[] { "Top", "Middle", "Bottom", "Wall" })
        {
            Assert.NotNull(GameObject.Find("RightGoal/" + gate));
            Assert.Null(GameObject.Find("LeftGoal/" + gate));
        }
        Run("enter RightGoal/Top", "enter RightGoal/Middle", "enter RightGoal/Bottom");
        // After the right goal the left gates score; then the right gates return and the left ones
        // go.
        Run("enter LeftGoal/Top", "enter LeftGoal/Middle", "enter LeftGoal/Bottom");
        Assert.Equal(2, GM.GetScore());
        Assert.NotNull(GameObject.Find("RightGoal/Bottom"));
        Assert.Null(GameObject.Find("LeftGoal/Bottom"));
    }

    [Fact]
    public void TimeLimit_CountsOnlyInPlay_ThenNoJumps_EndWaitsForGround()
    {
        Start();
        // The 31 s spent before the help is dismissed do not count towards the limit.
        Run("click StartButton", "wait 31");
        Assert.False(Dir.IsEndGame);
        // 29.4 s of play is still short of the 30 s that TimeUp waits.
        Run("click HelpLayer", "wait 29.4");
        // paused, and for 0.2 s after the resume, nothing is counted
        for (int i = 0; i < 5; i++) Run("click PauseButton", "wait 1", "click ResumeButton", "wait 0.2");
        // Five pauses of 1.2 s each add 6 s of time but nothing to the count, so one more second
        // passes the limit.
        Assert.False(Dir.IsEndGame);
        Run("wait 1");
        Assert.True(Dir.IsEndGame);
        Clear();
        // Once the game has ended, taps make no jump, and play goes on until the ball touches the
        // ground.
        Run("tap", "wait 3");
        Assert.DoesNotContain("[se] SE_Jump", Output);
        Assert.True(GM.IsPlayingGame);
        Assert.DoesNotContain("[scene] Result loaded", Output);
        // Entering and leaving the ground ends play, and Result follows 1.5 s later.
        Run("enter Ground", "exit Ground");
        Assert.False(GM.IsPlayingGame);
        Run("wait 1.5");
        Assert.Contains("[scene] Result loaded", Output);
    }
}
