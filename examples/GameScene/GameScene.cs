// The start: builds the scene GameScenes as the Unity editor would wire it, does the host's part
// (frames, clicks, scene loads) and plays it from typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    const float FrameTime = 0.1f;
    static string loaded = "GameScenes";

    /// <summary>Drops the running scene, builds GameScenes afresh and runs its first frame.</summary>
    public static void Build()
    {
        EngineLoop.Clear();
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<settingCamera>();

        var manager = new GameObject("Manager");
        manager.AddComponent<ManagerController>();
        manager.AddComponent<Animator>();
        manager.AddComponent<LineGameOver>();
        if (ManagerAds.managerAds == null) // kept across scene loads
            new GameObject("ManagerAds").AddComponent<ManagerAds>();

        var topbar = Make<Topbar>("Topbar");
        topbar.Score = Make<Text>("Score");
        topbar.BestScore = Make<Text>("BestScore");
        topbar.Time = Make<Text>("Time");

        var board = Make<GameBoard>("GameBoard");
        board.gameObject.AddComponent<Animator>();
        board.ImgPause = new Sprite { name = "ImgPause" };
        board.ImgGameOver = new Sprite { name = "ImgGameOver" };
        board.ImgLevelComlete = new Sprite { name = "ImgLevelComlete" };
        board.SoundOn = new Sprite { name = "SoundOn" };
        board.SoundOff = new Sprite { name = "SoundOff" };
        board.ButtonMenu = Make<Button>("ButtonMenu");
        board.ButtonRestart = Make<Button>("ButtonRestart");
        board.ButtonResume = Make<Button>("ButtonResume");
        board.NextLevel = Make<Button>("NextLevel");
        board.ButtonSound = Make<Button>("ButtonSound");
        board.ButtonSound.gameObject.AddComponent<Image>().sprite = board.SoundOn;
        board.ButtonPause = Make<Button>("ButtonPause");
        board.Score = Make<Text>("Score");
        board.Best = Make<Text>("Best");
        board.Title = Make<Image>("Title");
        board.NewBestImg = new GameObject("NewBestImg");
        board.LevelComlete = new GameObject("LevelComlete");
        board.Gameover = new GameObject("Gameover");
        board.Pause = new GameObject("Pause");
        board.GameInfor = new GameObject("GameInfor");
        board.Contain = new GameObject("Contain");

        EngineLoop.Frame(0);
    }

    /// <summary>Runs the given seconds of frames.</summary>
    public static void Wait(float seconds)
    {
        for (var frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            EngineLoop.Frame(FrameTime);
    }

    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static void Main()
    {
        Build();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("can't read: " + line);
                continue;
            }
            var scene = Application.loadedLevelName;
            if (scene == "GameScenes")
                Build();
            else if (scene == "Home")
                EngineLoop.Clear();
            loaded = scene ?? loaded;
            Console.WriteLine(Screen());
        }
    }

    static bool Run(string[] words)
    {
        if (words.Length == 3 && words[0] == "pref" && int.TryParse(words[2], out var value))
        {
            PlayerPrefs.SetInt(words[1], value);
            Application.LoadLevel("GameScenes");
        }
        else if (loaded == "Home" && words.Length > 0)
            Console.WriteLine("Home is not part of this code: only pref starts GameScenes again");
        else if (words.Length != 2)
            return false;
        else if (words[0] == "click" && typeof(GameBoard).GetField(words[1])?.GetValue(GameBoard.Instance) is Button button)
        {
            if (button.gameObject.activeSelf)
                button.onClick.Invoke();
            else
                Console.WriteLine(words[1] + " is hidden and takes no click");
        }
        else if (words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
            EngineLoop.Frame(FrameTime, key);
        else if (words[0] == "wait" && float.TryParse(words[1], out var seconds))
            Wait(seconds);
        else if (words[0] == "score" && int.TryParse(words[1], out var score))
            ManagerController.Instance.Score = score;
        else
            return false;
        return true;
    }

    /// <summary>One line of what the screen shows.</summary>
    static string Screen()
    {
        var saved = $"timeScale {Time.timeScale} | ads {ManagerAds.managerAds.requests} | saved Level {PlayerPrefs.GetInt("Level")}"
            + $" NumTypeBall {PlayerPrefs.GetInt("NumTypeBall")} | loaded {loaded}";
        if (loaded == "Home")
            return "Home (not part of this code) | " + saved;
        var board = GameBoard.Instance;
        var shown = new[] { board.Contain, board.LevelComlete, board.Gameover, board.Pause, board.GameInfor }
            .Concat(new[] { board.ButtonMenu, board.ButtonRestart, board.ButtonResume, board.NextLevel, board.ButtonSound, board.ButtonPause }
                .Select(button => button.gameObject))
            .Where(gameObject => gameObject.activeSelf).Select(gameObject => gameObject.name);
        return $"clock {Topbar.Ins.Time.text} best {Topbar.Ins.BestScore.text} | shown {string.Join(" ", shown)}"
            + $" | title {board.Title.sprite?.name} | score {board.Score.text} best {board.Best.text}"
            + $" | board {board.GetComponent<Animator>().playing} manager {ManagerController.Instance.GetComponent<Animator>().playing}"
            + $" | sound {board.ButtonSound.GetComponent<Image>().sprite.name} volume {AudioListener.volume} | " + saved;
    }
}
