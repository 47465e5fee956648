/*
 * Drives the built scene through the same calls the console uses, then checks the clock, the
 * boards, saved prefs, sound and ad requests. Each test gets a new instance, whose constructor
 * wipes PlayerPrefs, resets timeScale and rebuilds the scene, so no saved value leaks between
 * tests. The ad object survives rebuilds, so its request count is measured from adsBefore. The
 * helper properties return tuples, so that one Assert.Equal compares several values at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that xunit runs these one at a time: the engine stand-in is static.
public class SceneTests
{
    const string Paused = "Contain Pause ButtonMenu ButtonRestart ButtonResume ButtonSound ButtonPause";
    /// <summary>
    /// Field initializers run before the constructor's Build. managerAds is null only before the
    /// first build, and then the count starts from 0.
    /// </summary>
    readonly int adsBefore = ManagerAds.managerAds?.requests ?? 0;

    public SceneTests()
    {
        // Prefs are cleared before Build, so the scene's Awake and Start read the defaults.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        GameScene.Build();
    }

    static GameBoard board => GameBoard.Instance;
    int Ads => ManagerAds.managerAds.requests - adsBefore;
    static string Clock => Topbar.Ins.Time.text;
    static string Manager => ManagerController.Instance.GetComponent<Animator>().playing;
    static object Saved => (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("NumTypeBall"), Application.loadedLevelName);
    static object Sound => (AudioListener.pause, AudioListener.volume, board.ButtonSound.GetComponent<Image>().sprite);
    static object Infor => (board.Score.text, board.Best.text, PlayerPrefs.GetInt("BestScore"));
    static void Key(KeyCode key) => EngineLoop.Frame(0.1f, key);

    /// <summary>
    /// The defaults describe a board that is shown with time frozen.
    /// </summary>
    static void AssertBoard(Sprite title, string shown, float timeScale = 0, string state = "Show") => Assert.Equal(
        (title, shown, timeScale, state), (board.Title.sprite, GameScene.Shown(), Time.timeScale, board.GetComponent<Animator>().playing));

    static void Load(string pref, int value)
    {
        PlayerPrefs.SetInt(pref, value);
        // The pref is set before Build, so the new scene starts with it.
        GameScene.Build();
    }

    [Fact]
    public void CameraAspectIsPortrait() => Assert.Equal(0.6f, Camera.main.aspect);

    [Fact]
    public void TopBarShowsSavedBest()
    {
        Load("BestScore", 7);
        Assert.Equal("7", Topbar.Ins.BestScore.text);
    }

    [Fact]
    public void MapClockCountsDown()
    {
        GameScene.Wait(2);
        // 02:58 after 2 s and 00:00 after 180.5 s put the default clock's start at 03:00.
        Assert.Equal("02:58", Clock);
    }

    [Fact]
    public void FreeClockCountsUp()
    {
        Load("TypePlay", (int)PlayTypes.Free);
        GameScene.Wait(2);
        Assert.Equal("00:02", Clock);
    }

    [Fact]
    public void TimeOutEndsTheGameTheTickAfterZero()
    {
        // At 00:00 the manager has not yet played GameOver, so the state is null. The Gameover
        // board appears within 2.1 s more. Pausing and resuming afterwards leaves a single ad
        // request.
        GameScene.Wait(180.5f);
        Assert.Equal(("00:00", null), (Clock, Manager));
        GameScene.Wait(2.1f);
        Assert.True(board.Gameover.activeSelf);
        Key(KeyCode.P);
        board.ButtonResume.onClick.Invoke();
        GameScene.Wait(1);
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void PauseButtonAsksForAnAdAndKeyPDoesNot()
    {
        // The button and the key open the same board, but only the button adds an ad request.
        board.ButtonPause.onClick.Invoke();
        AssertBoard(board.ImgPause, Paused);
        board.ButtonResume.onClick.Invoke();
        Key(KeyCode.P);
        AssertBoard(board.ImgPause, Paused);
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void ResumeUnfreezesAndHides()
    {
        Key(KeyCode.P);
        board.ButtonResume.onClick.Invoke();
        // Resume plays Hide and unfreezes time while the panels stay active.
        AssertBoard(board.ImgPause, Paused, 1, "Hide");
    }

    [Fact]
    public void MenuLoadsHomeUnfrozen()
    {
        Key(KeyCode.P);
        board.ButtonMenu.onClick.Invoke();
        Assert.Equal(("Home", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void GameOverShowsItsBoardAfterItsAnimation()
    {
        // With no best saved, a score of 4 also becomes the shown and saved best.
        ManagerController.Instance.Score = 4;
        Key(KeyCode.G);
        Assert.Equal("GameOver", Manager);
        GameScene.Wait(1);
        AssertBoard(board.ImgGameOver, "Contain Gameover GameInfor ButtonMenu ButtonRestart ButtonSound ButtonPause");
        Assert.Equal((("4", "4", 4), 1), (Infor, Ads));
    }

    [Fact]
    public void GameOverBoardWaits1point1SecondsOfUnfrozenTime()
    {
        // The G frame and 0.9 s give 1.0 s of scaled time. Frames under a timeScale of 0 add
        // nothing, so the 5 s pass without effect. The 0.1 s after Resume reaches 1.1 s.
        Key(KeyCode.G);
        GameScene.Wait(0.9f);
        Key(KeyCode.P);
        GameScene.Wait(5);
        Assert.False(board.Gameover.activeSelf);
        board.ButtonResume.onClick.Invoke();
        GameScene.Wait(0.1f);
        Assert.True(board.Gameover.activeSelf);
    }

    [Fact]
    public void LevelCompleteShowsItsBoard()
    {
        Key(KeyCode.W);
        AssertBoard(board.ImgLevelComlete, "Contain LevelComlete GameInfor ButtonMenu ButtonRestart NextLevel ButtonSound ButtonPause");
    }

    [Fact]
    public void BoardSavesANewBestAndKeepsAHigherOne()
    {
        // A saved best of 10 is beaten by 12. A later score of 5 then leaves 12 saved and shown.
        Load("BestScore", 10);
        ManagerController.Instance.Score = 12;
        Key(KeyCode.W);
        Assert.Equal(("12", "12", 12), Infor);
        ManagerController.Instance.Score = 5;
        Key(KeyCode.W);
        Assert.Equal(("5", "12", 12), Infor);
    }

    [Fact]
    public void RestartClearsTheLineAndReloadsUnfrozen()
    {
        // Both flags are set first, so that the check proves Restart clears them.
        LineGameOver.ins.isCollider = LineGameOver.ins.isGameOver = true;
        Key(KeyCode.P);
        board.ButtonRestart.onClick.Invoke();
        Assert.Equal((false, false, "GameScenes", 1f),
            (LineGameOver.ins.isCollider, LineGameOver.ins.isGameOver, Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void NextLevelSavesTheLevelAndBallTypes()
    {
        board.NextLevel.onClick.Invoke();
        Assert.Equal((2, 3, "GameScenes"), Saved);
    }

    [Fact]
    public void NextLevelBandsChangeAtTheirEdges()
    {
        // Each pair is a level saved before the click and the ball-type count expected after it,
        // at the band edges 13/14, 28/29 and 43/44. NumTypeBall is reset to 9 each time, so the
        // value read comes from the click. From level 44, Home is asked for instead of GameScenes.
        foreach (var (level, types) in new[] { (13, 3), (14, 5), (28, 5), (29, 7), (43, 7), (44, 9) })
        {
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("NumTypeBall", 9);
            board.NextLevel.onClick.Invoke();
            Assert.Equal((level + 1, types, level < 44 ? "GameScenes" : "Home"), Saved);
        }
    }

    [Fact]
    public void SoundButtonTogglesMute()
    {
        // The first click mutes and shows SoundOff, and the second click restores the volume and
        // the sprite.
        board.ButtonSound.onClick.Invoke();
        Assert.Equal((true, 0f, board.SoundOff), Sound);
        board.ButtonSound.onClick.Invoke();
        Assert.Equal((false, 1f, board.SoundOn), Sound);
    }
}
