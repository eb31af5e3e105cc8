/*
 * Drives the Result screen, the gacha, the ball carousel, the collection grid and the ball in play
 * through the player's text commands. It then checks UserData, UI widgets and the captured output
 * lines. Most tests call Start() first and then write UserData directly: coins, unlocked balls and
 * the current ball. Only after that do they move to a scene, so the scene finds that state when it
 * loads. Ball 1 counts as unlocked from the start, as the Costs15 count of draws + 1 unlocked
 * balls shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J15–J18 through the player, then the rules of the gacha, the carousel and the ball in play.</summary>
public class BallTests : PlayTest
{
    /// <summary>
    /// When no object has that name, GameObject.Find returns null and this throws rather than
    /// giving 0; Active is the check for presence.
    /// </summary>
    static float Alpha(string name) { return Find<UIWidget>(name).alpha; }
    /// <summary>
    /// GameObject.Find skips inactive objects, so an object that exists but is disabled also reads
    /// as absent.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    /// <summary>The carousel's balls from left to right.</summary>
    static BallBehaviour[] Row()
    {
        // Sorting by world x makes index 0 the leftmost slot, whatever the child order under
        // SelectBallController.
        return GameObject.Find("SelectBallController").GetComponentsInChildren<BallBehaviour>()
            .OrderBy(b => b.transform.position.x).ToArray();
    }
    /// <summary>
    /// The centre is whichever slot is nearest x = 0 at the moment, so during a swipe it need not
    /// be resting exactly at 0.
    /// </summary>
    static BallBehaviour Centre() { return Row().OrderBy(b => Mathf.Abs(b.transform.position.x)).First(); }

    /// <summary>
    /// Ball 1 needs no call here because it is already unlocked, which the draw counts below rely
    /// on.
    /// </summary>
    static void Unlock(params int[] balls) { foreach (var b in balls) UserData.setUnLockBall(b, true); }

    /// <summary>The gacha from the Result screen with this many coins.</summary>
    void ToGacha(int coins)
    {
        // Coins are set after the boot and before the game, so the Result screen shows them plus
        // any coin earned in play.
        Start();
        UserData.TotalCoin = coins;
        ToResult();
        // The one-second wait covers the scene fade; every scene change in these tests waits at
        // least this long.
        Run("click GachaButton", "wait 1");
    }

    /// <summary>One draw: the body pressed, the capsule opened, the result closed.</summary>
    void Draw() { Run("click GachaBody", "wait 8", "click CloseButton", "wait 0.5"); }

    [Fact]
    public void J15_ResultScreen()
    {
        Start();
        // 13 coins plus the two goals' coins make 15, exactly one draw's price, so the gacha
        // button is enabled and CanGetBall shows; 2 is also a new record here.
        UserData.TotalCoin = 13;
        ToResult(2);
        Assert.Equal("2", Find<UILabel>("ScoreLabel").text);
        Assert.Equal("2", Find<UILabel>("BestScoreLabel").text);
        Assert.Equal("15", Find<UILabel>("EndingUI/CoinLabel").text);
        Assert.Equal("SCORE 2", Find<UnityEngine.UI.Text>("ResultLabel").text);
        Assert.True(Find<UIButton>("GachaButton").isEnabled);
        Assert.True(Alpha("CanGetBall") > 0);
        Assert.True(Active("NewRecordObject"));
        Assert.True(Find<UnityEngine.UI.Text>("AllClearText").enabled);
        Assert.False(Find<UnityEngine.UI.Text>("GameOverText").enabled);
        Assert.False(Find<UnityEngine.UI.Button>("ToStageSelect").enabled);
        // Output is cleared so that the share count below covers only these two clicks.
        Clear();
        Run("click TwitterButton", "click Tweet");
        // The expected text is the Result share format filled with the score, with newlines
        // escaped as the log prints them; it must appear twice.
        Assert.Equal(2, Count("[android] share(\"" + string.Format(UnityProjectSetting.Entity.ShareFormatDict[ShareLocation.Result], 2).Replace("\n", "\\n")));
        Run("click GachaButton", "wait 1", "click BackButton", "wait 1");
        Assert.Contains("[scene] GachaScene loaded", Output);
        // The last scene line, not just any, must be Result, so Back from the gacha returns there.
        Assert.EndsWith("[scene] Result loaded", Output.Split('\n').Last(l => l.StartsWith("[scene]")));
        // Collection opens SelectBallScene, and its Back returns to Result so that TitleButton can
        // be clicked there.
        Run("click CollectionButton", "wait 1", "click BackButton", "wait 1", "click TitleButton", "wait 1");
        Assert.Contains("[scene] SelectBallScene loaded", Output);
        Assert.Contains("[scene] Title loaded", Output);
    }

    [Fact]
    public void Result_NoNewRecordNorGachaWhenNotEarned()
    {
        Start();
        // Best 1 against score 1 is a tie, not a new record, and 13 + 1 = 14 coins is one short of
        // a draw.
        UserData.HighScore = 1;
        UserData.TotalCoin = 13;
        ToResult(1);
        Assert.False(Active("NewRecordObject"));
        Assert.False(Find<UIButton>("GachaButton").isEnabled);
        Assert.Equal(0f, Alpha("CanGetBall"));
        // GameTest.Run skips PlayTest's check for [player] lines, so the click on the disabled
        // button does not fail by itself; the next line checks that no scene change happened.
        GameTest.Run("click GachaButton", "wait 1");
        Assert.DoesNotContain("GachaScene", Output);
    }

    [Fact]
    public void Result_LevelSelectClear_NextLevelAndStageSelect()
    {
        // Settings are written before Start() so the player boots in level-select mode with three
        // stages.
        Setting("_gameType", GameType.LevelSelect);
        Setting("StageNum", 3);
        Start();
        SceneNavigator.Instance.MoveSceneFade("Game");
        Run("wait 1", "click HelpLayer", "wait 0.5");
        TimeUp();
        Run("wait 1.5");
        // ClearText shows rather than AllClearText, because this stage is not the last of the
        // three.
        Assert.True(Find<UnityEngine.UI.Text>("ClearText").enabled);
        Assert.False(Find<UnityEngine.UI.Text>("AllClearText").enabled);
        Run("click NextLevel", "wait 1");
        // NextLevel moves to stage 2 and adds that stage's scene to the running one.
        Assert.Equal(2, CacheData.Entity.StageNo);
        Assert.Contains("[scene] Stage2 added", Output);
        TimeUp();
        Run("wait 1.5", "click ToStageSelect", "wait 1");
        Assert.Contains("[scene] LevelSelect loaded", Output);
    }

    [Fact]
    public void J16_Gacha()
    {
        ToGacha(40);
        Assert.Equal("40", Find<UILabel>("CoinLabel").text);
        // Two clicks in a row cost 15 only once: 40 − 15 = 25 and the turn sound plays once, so a
        // click during a draw is ignored.
        Run("click GachaBody", "click GachaBody");
        Assert.Equal(25, UserData.TotalCoin);
        Assert.Equal("25", Find<UILabel>("CoinLabel").text);
        Assert.Equal(1, Count("[se] SE_GachaTurn"));
        int ball = UserData.getCurrentBall();
        // With only ball 1 owned, the prize comes from 2–9 or 13–21; the next test shows 10–12 and
        // 22–24 come only after that group is complete.
        Assert.True(ball != 1 && (ball <= 9 || ball >= 13 && ball <= 21));
        Assert.True(UserData.isUnlockBall(ball));
        // The drawn ball becomes both current and last used before the capsule animation has run.
        Assert.Equal(ball, UserData.getLastUseBall());
        Assert.Equal("gacha_ball_" + ball, Find<UISprite>("PrizeBall").spriteName);
        // Eight seconds let the capsule open, and NEW shows because the ball was not owned before.
        Run("wait 8");
        Assert.Contains("[se] SE_Item", Output);
        Assert.True(Alpha("NewText") > 0);
        Assert.Equal(Vector3.one, GameObject.Find("ResultPopUp").transform.localScale);
        Run("click CloseButton", "wait 0.5");
        // Closing shrinks the popup to zero scale instead of removing it, so it is still found by
        // name.
        Assert.Equal(Vector3.zero, GameObject.Find("ResultPopUp").transform.localScale);
        Assert.Equal(0f, Alpha("NewText"));
        var capsule = GameObject.Find("Capsule1").transform;
        var before = capsule.rotation;
        Run("key space", "frames 10");
        Assert.NotEqual(before, capsule.rotation);
        Run("click BackButton", "wait 1");
        // Searching from the last GachaScene line means the Result load checked is the one after
        // leaving the gacha.
        Assert.Contains("[scene] Result loaded", Output.Substring(Output.LastIndexOf("GachaScene loaded")));
    }

    [Fact]
    public void Gacha_DrawsLockedBallsOfTheFirstGroupFirst()
    {
        Start();
        // Together with ball 1, this leaves 17 as the one locked ball of 1–9 and 13–21; 30 coins
        // pay for two draws.
        Unlock(2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, 16, 18, 19, 20, 21);
        UserData.TotalCoin = 30;
        SceneNavigator.Instance.MoveSceneFade("GachaScene");
        Run("wait 1");
        Draw();
        Assert.Equal(17, UserData.getCurrentBall());
        Draw();
        // Once that group is owned, the second draw falls into 10–12 or 22–24.
        Assert.Contains(UserData.getCurrentBall(), new[] { 10, 11, 12, 22, 23, 24 });
    }

    [Theory]
    [InlineData(14, 14, 0)]
    [InlineData(15, 0, 1)]
    public void Gacha_Costs15_NothingBelow(int coins, int left, int draws)
    {
        Start();
        UserData.TotalCoin = coins;
        SceneNavigator.Instance.MoveSceneFade("GachaScene");
        // With 14 coins nothing is spent, there is no turn and only ball 1 is unlocked; with 15
        // coins all are spent, with one turn and two unlocked balls.
        Run("wait 1", "click GachaBody");
        Assert.Equal(left, UserData.TotalCoin);
        Assert.Equal(draws, Count("[se] SE_GachaTurn"));
        Assert.Equal(draws + 1, Enumerable.Range(1, 24).Count(UserData.isUnlockBall));
    }

    [Fact]
    public void Gacha_OwnedBall_NoNew()
    {
        Start();
        // Every ball from 1 to 24 is owned, so the draw repeats one: the item sound still plays,
        // but NEW stays hidden and the new-character flag stays false.
        Unlock(Enumerable.Range(1, 24).ToArray());
        UserData.TotalCoin = 15;
        SceneNavigator.Instance.MoveSceneFade("GachaScene");
        Run("wait 1", "click GachaBody", "wait 8");
        Assert.Contains("[se] SE_Item", Output);
        Assert.Equal(0f, Alpha("NewText"));
        Assert.False(UserData.isGetNewChar());
    }

    [Fact]
    public void J17_BallCarousel()
    {
        Start();
        // With balls 1 and 2 unlocked, the carousel opens on the current ball 1.
        Unlock(2);
        ToResult();
        Run("click CollectionButton", "wait 1");
        Assert.Equal(1, Centre().Index);
        Run("click NextButton", "wait 1");
        Assert.Equal(2, Centre().Index);
        Assert.True(Active("StartButton"));
        Run("click NextButton", "wait 1");
        Assert.Equal(3, Centre().Index);
        // Ball 3 is locked, so StartButton gives way to LockButton.
        Assert.False(Active("StartButton"));
        Assert.True(Active("LockButton"));
        // A leftward drag of 220 px moves one slot on, from 3 to 4, and two seconds later the ball
        // rests within 0.01 of the centre.
        Run("touch began 400 568", "touch moved 200 568", "touch moved 180 568", "touch ended 180 568", "wait 2");
        Assert.Equal(4, Centre().Index);
        Assert.True(Mathf.Abs(Centre().transform.position.x) < 0.01f);
        // Going back from 4 to 2, the last unlocked ball, and pressing Start makes it current and
        // last used and returns to Result.
        Run("click PreviousButton", "wait 1", "click PreviousButton", "wait 1", "click StartButton", "wait 1");
        Assert.Equal(2, UserData.getCurrentBall());
        Assert.Equal(2, UserData.getLastUseBall());
        Assert.EndsWith("[scene] Result loaded", Output.TrimEnd().Split('\n').Last(l => l.StartsWith("[scene]")));
        Run("click CollectionButton", "wait 1", "click NextButton", "wait 1");
        // After a shorter drag of 120 px and three seconds, the row must settle back to even
        // spacing, with neighbours 2 units apart to three decimals.
        Run("touch began 400 568", "touch moved 300 568", "touch ended 280 568", "wait 3");
        var row = Row();
        for (int i = 1; i < row.Length; i++)
            Assert.Equal(2f, row[i].transform.position.x - row[i - 1].transform.position.x, 3);
        // A current ball changed outside the carousel is reset to the last-used ball 2 on leaving
        // with Back.
        UserData.setCurrentBall(3);
        Run("click BackButton", "wait 1");
        Assert.Equal(2, UserData.getCurrentBall());
    }

    [Fact]
    public void J17_FromGacha_DrawnBallCentredWithNew()
    {
        Start();
        // Ball 5 is the only locked ball of the first group, so the one 15-coin draw must give it.
        Unlock(2, 3, 4, 6, 7, 8, 9, 13, 14, 15, 16, 17, 18, 19, 20, 21);
        UserData.TotalCoin = 15;
        ToResult();
        Run("click GachaButton", "wait 1");
        Draw();
        // Opening the carousel from the gacha centres the drawn ball and marks it as new.
        Run("click SelectBallButton", "wait 1");
        Assert.Equal(5, Centre().Index);
        Assert.True(Active("NewImage"));
        Run("click StartButton", "wait 1");
        Assert.Equal(5, UserData.getLastUseBall());
        Assert.EndsWith("[scene] Result loaded", Output.TrimEnd().Split('\n').Last(l => l.StartsWith("[scene]")));
    }

    [Theory]
    [InlineData(1, new[] { 9, 10, 1, 2, 3 })]
    [InlineData(10, new[] { 8, 9, 10, 1, 2 })]
    [InlineData(6, new[] { 4, 5, 6, 7, 8 })]
    public void Carousel_FiveSlotsAroundTheCurrentBall_LockedShowLock(int current, int[] slots)
    {
        Start();
        // The five slots centre on the current ball and wrap over 1–10: current 1 gives 9 10 1 2
        // 3, and current 10 gives 8 9 10 1 2. With 1, 3 and 8 owned, the other slots show their
        // Lock child, and a locked current ball such as 6 shows LockButton.
        Unlock(3, 8);
        UserData.setCurrentBall(current);
        SceneNavigator.Instance.MoveSceneFade("SelectBallScene");
        Run("wait 1");
        var row = Row();
        // Row() is sorted left to right, so this also checks the slot order.
        Assert.Equal(slots, row.Select(b => b.Index));
        foreach (var b in row)
            Assert.Equal(!UserData.isUnlockBall(b.Index), b.transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal(UserData.isUnlockBall(current), Active("StartButton"));
        Assert.Equal(!UserData.isUnlockBall(current), Active("LockButton"));
    }

    [Fact]
    public void J18_CollectionGrid()
    {
        Start();
        Unlock(3);
        ToResult();
        Run("click CollectionButton", "wait 1");
        // On entry the current ball 1 carries the selected icon; locked ball 2 shows
        // select_frame_2 with its ball hidden, and owned ball 3 shows its ball sprite.
        Assert.True(Alpha("Frame1/SelectedIcon") > 0);
        Assert.Equal("select_frame_2", Find<UISprite>("Frame2").spriteName);
        Assert.Equal(0f, Alpha("Frame2/BallFrame"));
        Assert.Equal("main_ball_3", Find<UISprite>("Frame3/BallFrame").spriteName);
        // Clicking a locked frame leaves the current ball unchanged.
        Run("click Frame2");
        Assert.Equal(1, UserData.getCurrentBall());
        Assert.True(Alpha("Frame1/SelectedIcon") > 0);
        // Clicking an owned frame makes it current and last used at once, and the icon moves from
        // frame 1 to frame 3.
        Run("click Frame3");
        Assert.Equal(3, UserData.getCurrentBall());
        Assert.Equal(3, UserData.getLastUseBall());
        Assert.True(Alpha("Frame3/SelectedIcon") > 0);
        Assert.Equal(0f, Alpha("Frame1/SelectedIcon"));
        Run("click CollectionBackButton", "wait 1");
        Assert.EndsWith("[scene] Result loaded", Output.TrimEnd().Split('\n').Last(l => l.StartsWith("[scene]")));
    }

    // ------------------------------------------------------------------ the ball in play

    [Theory]
    [InlineData(8f, -5f, 1f, -1f, 0f)]
    [InlineData(8f, 2f, 1f, -1f, 3f)]
    [InlineData(-8f, -5f, -1f, 1f, 0f)]
    [InlineData(-8f, 2f, -1f, 1f, -3f)]
    public void Ball_WrapsInsideTheOppositeEdge_AndStays(float x, float y, float vx, float edge, float inside)
    {
        Play();
        // half is the camera's half width in world units. A ball at x = 8 moving right reappears
        // at −half plus an inset: 0 at y = −5 and 3 at y = 2. The left-edge cases mirror this with
        // −3.
        float half = Camera.main.orthographicSize * Camera.main.aspect;
        Ball.transform.position = new Vector3(x, y, 3);
        Ball.velocity = new Vector2(vx, 0);
        Run("frames 1");
        Assert.Equal(edge * half + inside, Ball.transform.position.x, 3);
        // Thirty frames later the ball must still be dynamic, on the side it wrapped to and within
        // ±half, so it has not wrapped back.
        Run("frames 30");
        Assert.False(Ball.isKinematic);
        Assert.Equal(edge, Mathf.Sign(Ball.transform.position.x));
        Assert.True(Mathf.Abs(Ball.transform.position.x) <= half);
    }

    [Theory]
    [InlineData(1056, 1)]
    [InlineData(1057, 0)]
    public void Ball_TouchesInTheTop80PxIgnored(int y, int jumps)
    {
        // On the 1136 px high screen, 1136 − 80 = 1056: a touch at y 1056 jumps once, and one at
        // 1057, inside the top 80 px, is ignored.
        Play();
        Clear();
        Run("touch began 320 " + y);
        Assert.Equal(jumps, Count("[se] SE_Jump"));
    }
}
