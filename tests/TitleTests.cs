/*
 * Drives the game through scripted input steps and checks the title screen, the three start modes,
 * level select, mode select, the loading screen and what comes back after a restart, then checks
 * stored-data and scene-change rules directly. Each test sets stored settings or UserData values
 * before Start, feeds steps to Run, and reads back the active scene, named objects, label text and
 * the Output log. The helpers at the top read the looping clip, inactive objects and label text.
 * PlayOneGoal scripts one round up to Result, so later steps can check scores, reports and shares.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The title's jobs, level and mode select, loading, saved progress and the rules under them.</summary>
public class TitleTests : GameTest
{
    /// <summary>The BGM playing, or null.</summary>
    static string Bgm()
    {
        // Only sources that loop and are playing count, so a clip that plays once is never
        // returned; the first match across all objects wins.
        var a = Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()).FirstOrDefault(s => s.loop && s.isPlaying);
        // Gives the clip name, such as "BGM_Title" in J01, or null when nothing loops.
        return a == null ? null : a.clip.name;
    }

    /// <summary>The object of that name, active or not.</summary>
    static GameObject Any(string name) { return Engine.Objects.First(o => o.name == name); }

    /// <summary>
    /// Reads the Text on the named object, for example "BEST 0" on a fresh title.
    /// </summary>
    static string Label(string name) { return Find<Text>(name).text; }

    /// <summary>From the title: a game, one goal, the time limit, the ball on the ground, Result.</summary>
    static void PlayOneGoal(string toGame = "click StartButton")
    {
        // The default entry step is the title StartButton, and J20 passes "click LoadEndButton"
        // instead. After entry the help layer is dismissed, Top, Middle and Bottom are entered in
        // that order for one goal, and the limit runs out before Ground is touched. J05 expects
        // reportScore(1) after this, and J22 expects a high score of 1.
        Run(toGame, "wait 1", "click HelpLayer", "wait 1", "enter Top", "enter Middle", "enter Bottom", "wait 31", "enter Ground", "wait 2");
    }

    /// <summary>
    /// With empty saved data, five frames are enough for every manager to sit under MainManager,
    /// the title BGM to play and both labels to read zero.
    /// </summary>
    [Fact]
    public void J01_StartUp()
    {
        Start();
        Run("frames 5");
        var main = GameObject.Find("MainManager");
        Assert.NotNull(main.GetComponentInChildren<SceneNavigator>());
        Assert.NotNull(main.GetComponentInChildren<BGMManager>());
        Assert.NotNull(main.GetComponentInChildren<SEManager>());
        Assert.NotNull(main.GetComponentInChildren<AdManager>());
        Assert.NotNull(main.GetComponentInChildren<RankingManager>());
        Assert.Contains("[scene] Title loaded", Output);
        Assert.Equal("BGM_Title", Bgm());
        Assert.Contains("[android] updateAd(0)", Output);
        Assert.Equal("BEST 0", Label("BestLabel"));
        Assert.Equal("COIN 0", Label("CoinLabel"));
    }

    /// <summary>
    /// Each game type sends the same StartButton to a different scene.
    /// </summary>
    [Theory]
    [InlineData(GameType.Mini, "Game")]
    [InlineData(GameType.ModeSelect, "ModeSelect")]
    [InlineData(GameType.LevelSelect, "LevelSelect")]
    public void J02_StartGameFromTitle(GameType type, string scene)
    {
        Setting("_gameType", type);
        Start();
        Run("click StartButton");
        // The fade is already running on the click frame.
        Assert.True(SceneNavigator.Instance.IsFading);
        // No "loaded" line follows the button sound yet, so the scene change waits for the fade
        // instead of happening on the click.
        Assert.DoesNotContain("loaded", Output.Substring(Output.IndexOf("[se] SE_Button")));
        Run("wait 1");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // Bounding the index between 0 and the scene's load line means the save line must exist
        // and come first. A missing save gives IndexOf -1, which fails the range.
        Assert.InRange(Output.IndexOf("[log] Save PlayerPrefs"), 0, Output.IndexOf("[scene] " + scene + " loaded"));
        if (type == GameType.Mini) Assert.Equal("BGM_InGame", Bgm());
    }

    /// <summary>
    /// Clear before each click leaves only that click's lines in Output, so the ad values 1000
    /// (help open) and 0 (help closed) are tied to the right step.
    /// </summary>
    [Fact]
    public void J03_TitleHelp()
    {
        Start();
        Clear();
        Run("click HelpButton");
        Assert.Null(GameObject.Find("Main"));
        Assert.NotNull(GameObject.Find("Help/HelpText"));
        Assert.Contains("[android] updateAd(1000)", Output);
        Clear();
        Run("click Help");
        Assert.NotNull(GameObject.Find("Main/StartButton"));
        Assert.Null(GameObject.Find("Help"));
        Assert.Contains("[android] updateAd(0)", Output);
    }

    /// <summary>
    /// Muting stops the BGM and the click's own sound and swaps MuteButton for SoundButton.
    /// Unmuting plays the button sound. A second mute followed by quit and restart must keep mute
    /// on.
    /// </summary>
    [Fact]
    public void J04_SoundOnOff()
    {
        Start();
        Run("frames 5");
        Clear();
        Run("click MuteButton", "frames 2");
        Assert.Null(Bgm());
        // Not even the mute click's own sound is logged.
        Assert.DoesNotContain("[se]", Output);
        Assert.Null(GameObject.Find("MuteButton"));
        Run("click SoundButton", "frames 2");
        Assert.Equal("BGM_Title", Bgm());
        Assert.Contains("[se] SE_Button", Output);
        Run("click MuteButton", "quit");
        Restart();
        Run("frames 5");
        Assert.True(UserData.IsMute);
        Assert.Null(Bgm());
        Assert.NotNull(GameObject.Find("SoundButton"));
        Assert.Null(GameObject.Find("MuteButton"));
    }

    [Fact]
    public void J05_Ranking()
    {
        Start();
        Clear();
        Run("click RankingButton");
        // Removing "\r" lets the two-line match work with either line ending; it also fixes the
        // order of the rank ad before the leaderboard.
        Assert.Contains("[android] showOptionalAdRank()\n[android] showLeaderBoard()", Output.Replace("\r", ""));
        PlayOneGoal();
        Assert.Contains("[android] reportScore(1)", Output);
    }

    [Fact]
    public void J06_Share()
    {
        var s = UnityProjectSetting.Entity;
        // Builds the expected share line: the place's format filled with the score, the tag
        // appended, and the store URL as the second argument. Newlines are escaped as \n because
        // the expected log line carries them that way.
        Func<ShareLocation, int, string> share = (at, score) =>
            ("[android] share(\"" + string.Format(s.ShareFormatDict[at], score) + s.Tag + "\", \"" + s.StoreURL + "\")").Replace("\n", "\\n");
        Start();
        Clear();
        Run("click TweetButton");
        // The title shares score 0, and Result after one goal shares 1.
        Assert.Contains(share(ShareLocation.Title, 0), Output);
        PlayOneGoal();
        Clear();
        Run("click Tweet");
        Assert.Contains(share(ShareLocation.Result, 1), Output);
    }

    [Fact]
    public void J07_HouseAd()
    {
        Start();
        // On fresh data the new badge shows, and one press removes it and stores a press time
        // within the last minute.
        Assert.NotNull(GameObject.Find("HouseAdButton/NewBadge"));
        Clear();
        Run("click HouseAdButton");
        Assert.Null(GameObject.Find("HouseAdButton/NewBadge"));
        Assert.Contains("[android] showCommonWeb()", Output);
        Assert.InRange(UserData.TimeOfPushedHouseAdButton, DateTime.Now.AddMinutes(-1), DateTime.Now);
        Clear();
        // The bool sent to NativeManager's CheckShowHouseAd decides whether showCommonWeb is
        // called.
        Run("send NativeManager CheckShowHouseAd false");
        Assert.DoesNotContain("showCommonWeb", Output);
        Run("send NativeManager CheckShowHouseAd true");
        Assert.Contains("[android] showCommonWeb()", Output);
        // Even with the press time set nine days back, the badge is still absent after quit and
        // restart.
        UserData.TimeOfPushedHouseAdButton = DateTime.Now.AddDays(-9);
        Run("quit");
        Restart();
        Assert.Null(GameObject.Find("HouseAdButton/NewBadge"));
    }

    [Fact]
    public void J08_WallAdButton()
    {
        Start();
        Assert.Null(GameObject.Find("WallAdButton"));
        // While WallAdButton is hidden, HouseAdButton sits at x 0.
        Assert.Equal(0f, GameObject.Find("HouseAdButton").transform.localPosition.x);
        // Any finds the inactive button, which GameObject.Find would not.
        Any("WallAdButton").SetActive(true);
        Clear();
        Run("click WallAdButton");
        Assert.Contains("[android] showWallAd()", Output);
    }

    [Fact]
    public void J09_TitleLabels()
    {
        UserData.HighScore = 7;
        UserData.TotalCoin = 20;
        Start();
        Assert.Equal("BEST 7", Label("BestLabel"));
        Assert.Equal("COIN 20", Label("CoinLabel"));
        // A coin change made after start shows within one frame, with no scene change.
        UserData.TotalCoin = 35;
        Run("frames 1");
        Assert.Equal("COIN 35", Label("CoinLabel"));
    }

    [Fact]
    public void J19_LevelSelect()
    {
        // With 14 stages the menu holds two tables of 12 and 2 buttons, named by five-digit stage
        // number. With HighScore 10, stage 11 is the last one open.
        Setting("_gameType", GameType.LevelSelect);
        Setting("StageNum", 14);
        UserData.HighScore = 10;
        Start();
        Run("click StartButton", "wait 1");
        var tables = GameObject.Find("LevelSelectMenu").GetChildren();
        Assert.Equal(new[] { 12, 2 }, tables.Select(t => t.transform.childCount));
        Assert.Equal("00001", tables[0].transform.GetChild(0).name);
        Assert.Null(GameObject.Find("BackTableButton"));
        Assert.True(Find<Button>("00011").enabled);
        Assert.False(Find<Button>("00012").enabled);
        Run("click NextTableButton", "wait 1");
        // After Next the menu sits at x -720, to two decimal places, and only the Back button
        // remains.
        Assert.Equal(-720f, GameObject.Find("LevelSelectMenu").transform.localPosition.x, 2);
        Assert.Null(GameObject.Find("NextTableButton"));
        Assert.NotNull(GameObject.Find("BackTableButton"));
        // A stage goes through the Load scene first, and LoadEndButton then opens Game with
        // Stage11 added.
        Run("click 00011", "wait 1");
        Assert.Equal("Load", SceneManager.GetActiveScene().name);
        Run("click LoadEndButton", "wait 1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Contains("[scene] Stage11 added", Output);
        Assert.Equal("BGM_InGame", Bgm());
        Assert.Equal("11", Label("GameStageNoLabel"));
        // After a cleared stage, NextLevel adds the following stage and ToStageSelect returns to
        // LevelSelect.
        Run("wait 31", "enter Ground", "wait 2", "click NextLevel", "wait 1");
        Assert.Contains("[scene] Stage12 added", Output);
        Assert.Equal("12", Label("GameStageNoLabel"));
        Run("wait 31", "enter Ground", "wait 2", "click ToStageSelect", "wait 1");
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J20_ModeSelect()
    {
        Setting("_gameType", GameType.ModeSelect);
        Setting("StageNum", 3);
        UserData.HighScore = 12;
        Start();
        Run("click StartButton", "wait 1");
        Assert.Equal("1200", Label("Mode2/BestScore"));
        // Choosing Mode2 turns the EventSystem off, so the Mode1 click is only logged as having no
        // event system.
        Run("click Mode2", "frames 2");
        Assert.False(Any("EventSystem").activeSelf);
        Run("click Mode1");
        Assert.Contains("[player] no active event system for Mode1", Output);
        // Load is added while ModeSelect stays the active scene, and without the LoadSceneBack
        // that the level-select path shows in J21.
        Assert.Contains("[scene] Load added", Output);
        Assert.Equal("ModeSelect", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("LoadSceneBack"));
        PlayOneGoal("click LoadEndButton");
        // The mode's score goes to HighScoreDict under "2" and is reported with the mode, while
        // the main HighScore of 12 is left unchanged.
        Assert.Contains("[android] reportScore(2, 1)", Output);
        Assert.Equal(1, UserData.HighScoreDict["2"]);
        Assert.Equal(12, UserData.HighScore);
    }

    [Fact]
    public void J21_LoadingScreen()
    {
        Setting("_gameType", GameType.LevelSelect);
        Setting("StageNum", 6);
        UserData.HighScore = 5;
        Start();
        Run("click StartButton", "wait 1", "click 00006", "wait 1");
        Assert.Equal("Load", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("LoadSceneBack"));
        var button = Find<LoadEndButtonAssistant>("LoadEndButton");
        // Turning interaction off uses a 0.2 grey disabled color and makes the click do nothing;
        // turning it back on lets the same click reach Game.
        button.ChangeInteractable(false);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), button.GetComponent<Button>().colors.disabledColor);
        Run("click LoadEndButton", "wait 1");
        Assert.Equal("Load", SceneManager.GetActiveScene().name);
        button.ChangeInteractable(true);
        Run("click LoadEndButton", "wait 1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J22_SavedProgress()
    {
        // Mute, the house-ad press, a ball unlock and one played round must all come back after
        // quit and restart, including the BEST label.
        Start();
        Run("click MuteButton", "click HouseAdButton");
        UserData.setUnLockBall(3, true);
        PlayOneGoal();
        Run("quit");
        Restart();
        Assert.Equal(1, UserData.HighScore);
        Assert.Equal(1, UserData.TotalCoin);
        Assert.Equal(1, UserData.PlayCount);
        Assert.True(UserData.isUnlockBall(3));
        Assert.True(UserData.IsMute);
        Assert.InRange(UserData.TimeOfPushedHouseAdButton, DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.Equal("BEST 1", Label("BestLabel"));
    }

    // ------------------------------------------------------------------ rules

    [Fact]
    public void UserData_StoredDefaultsAndRules()
    {
        // Ball 1 starts unlocked and ball 2 locked, and ball 1 can be locked again.
        Assert.True(UserData.isUnlockBall(1));
        Assert.False(UserData.isUnlockBall(2));
        UserData.setUnLockBall(1, false);
        Assert.False(UserData.isUnlockBall(1));
        Assert.Equal(30, UserData.getPercentAppearNewChar());
        // From the default 30, setting 10 leaves 30 while 45 is taken.
        UserData.setPercentAppearNewChar(10);
        Assert.Equal(30, UserData.getPercentAppearNewChar());
        UserData.setPercentAppearNewChar(45);
        Assert.Equal(45, UserData.getPercentAppearNewChar());
        Assert.Equal(100, UserData.getPercentRedBall());
        // The red-ball percent accepts 0.
        UserData.setPercentRedBall(0);
        Assert.Equal(0, UserData.getPercentRedBall());
        // Setting HighScore also writes the "1" entry of HighScoreDict.
        UserData.HighScore = 9;
        Assert.Equal(9, UserData.HighScoreDict["1"]);
        Assert.Equal(0, UserData.PlayCount);
        // PlayCount keeps 5 after 3 is set, so in this case it is not lowered.
        UserData.PlayCount = 5;
        UserData.PlayCount = 3;
        Assert.Equal(5, UserData.PlayCount);
    }

    [Fact]
    public void UserData_TotalSecondRules()
    {
        // The stored time is "day;hour;minute;second". With none stored the total is 0.
        Assert.Equal(0, UserData.getTotalSecond());
        var now = DateTime.Now;
        // Day % 28 + 1 always differs from Day: days 1–27 give the next day and days 28–31 give
        // 1–4. Another day yields 350, as does the previous hour on the same day.
        PlayerPrefs.SetString("_current_time", now.Day % 28 + 1 + ";" + now.Hour + ";0;0");
        Assert.Equal(350, UserData.getTotalSecond());
        PlayerPrefs.SetString("_current_time", now.Day + ";" + (now.Hour - 1) + ";59;59");
        Assert.Equal(350, UserData.getTotalSecond());
        // Same day and hour at 0:00 gives the seconds since the top of the hour, bounded by
        // readings of the clock taken before and after the call.
        PlayerPrefs.SetString("_current_time", now.Day + ";" + now.Hour + ";0;0");
        int seconds = UserData.getTotalSecond();
        Assert.InRange(seconds, now.Minute * 60 + now.Second, DateTime.Now.Minute * 60 + DateTime.Now.Second);
    }

    [Fact]
    public void PlayerPrefsUtility_RoundTrips()
    {
        var time = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Local);
        // Unset keys return the given default, and an unset dictionary is empty.
        Assert.Equal(7, PlayerPrefsUtility.Load("i", 7));
        Assert.True(PlayerPrefsUtility.Load("b", true));
        Assert.Equal(time, PlayerPrefsUtility.Load("t", time));
        Assert.Empty(PlayerPrefsUtility.LoadDict<string, int>("d"));
        PlayerPrefsUtility.Save("i", 42);
        PlayerPrefsUtility.Save("b", false);
        PlayerPrefsUtility.Save("t", time.AddDays(3));
        PlayerPrefsUtility.SaveDict("d", new System.Collections.Generic.Dictionary<string, int> { { "1", 12 }, { "3", 40 } });
        PlayerPrefs.Save();
        // Values saved and flushed with PlayerPrefs.Save read back after Engine.Reset, and the
        // dictionary keeps the order 1, then 3.
        Engine.Reset();
        Assert.Equal(42, PlayerPrefsUtility.Load("i", 7));
        Assert.False(PlayerPrefsUtility.Load("b", true));
        Assert.Equal(time.AddDays(3), PlayerPrefsUtility.Load("t", time));
        Assert.Equal(new[] { "1:12", "3:40" }, PlayerPrefsUtility.LoadDict<string, int>("d").Select(p => p.Key + ":" + p.Value));
    }

    [Theory]
    [InlineData(GameType.LevelSelect, 6, "LevelSelect", false, "Load")]
    [InlineData(GameType.LevelSelect, 7, "LevelSelect", false, "Game")]
    [InlineData(GameType.LevelSelect, 1, "LevelSelect", false, "Game")]
    [InlineData(GameType.Mini, 6, "LevelSelect", false, "Game")]
    [InlineData(GameType.LevelSelect, 6, "Result", true, "Load")]
    [InlineData(GameType.LevelSelect, 6, "Result", false, "Game")]
    [InlineData(GameType.LevelSelect, 6, "Title", false, "Game")]
    public void SceneNavigator_LoadScreenRedirect(GameType type, int stage, string from, bool clear, string to)
    {
        // StageNum is fixed at 7 while the stage, origin scene and clear flag vary. In these rows,
        // Load replaces Game only for LevelSelect type at stage 6 when coming from LevelSelect, or
        // from Result when cleared. Stage 7, stage 1, Mini type, an uncleared Result and Title all
        // go straight to Game.
        Setting("_gameType", type);
        Setting("StageNum", 7);
        Start();
        SceneManager.LoadScene(from);
        Run("frames 1");
        CacheData.Entity.StageNo = stage;
        CacheData.Entity.IsClear = clear;
        SceneNavigator.Instance.MoveSceneFade("Game");
        Run("wait 1");
        Assert.Equal(to, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("Game", "Result", "[android] showOptionalAd(3)")]
    [InlineData("Result", "Title", "[android] showOptionalAdRank()")]
    [InlineData("Title", "Game", null)]
    [InlineData("LevelSelect", "Title", null)]
    [InlineData("ModeSelect", "Title", null)]
    public void AdManager_SplashRule(string from, string to, string splash)
    {
        // PlayCount is raised before Clear, so Output holds only the move's lines. In these rows,
        // Game to Result logs showOptionalAd(3), Result to Title logs the rank ad, and the other
        // moves show no optional ad.
        Start();
        SceneManager.LoadScene(from);
        Run("frames 1");
        UserData.PlayCount += 3;
        Clear();
        SceneNavigator.Instance.MoveSceneFade(to);
        Run("wait 1");
        Assert.Contains("[scene] " + to + " loaded", Output);
        if (splash == null) Assert.DoesNotContain("showOptionalAd", Output);
        else Assert.Contains(splash, Output);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(3)]
    public void LevelSelectButton_LockedAboveBestPlusOne(int best)
    {
        // A button is open when its stage is at most best + 1. For best 3, stages 1–4 are enabled
        // with StageNo shown and no sprite, and stages 5–6 show "stage_lock".
        Setting("_gameType", GameType.LevelSelect);
        Setting("StageNum", 6);
        UserData.HighScore = best;
        Start();
        Run("click StartButton", "wait 1");
        for (int stage = 1; stage <= 6; stage++)
        {
            // D5 pads the stage to five digits, so 3 becomes "00003".
            var button = Any(stage.ToString("D5"));
            bool open = stage <= best + 1;
            Assert.Equal(open, button.GetComponent<Button>().enabled);
            Assert.Equal(open, button.transform.Find("StageNo").gameObject.activeSelf);
            Assert.Equal(open ? null : "stage_lock", button.GetComponent<Image>().sprite?.name);
        }
        Clear();
        // Clicking the first locked stage (best + 2, for example 00005 when best is 3) leaves
        // LevelSelect active.
        Run("click " + (best + 2).ToString("D5"), "wait 1");
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }
}
