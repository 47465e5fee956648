// The start: builds the scene GameScenes as the Unity editor would wire it and plays it from typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Wait and each key command advance the engine loop in frames of this length, and Frame scales
    /// each one by Time.timeScale.
    /// </summary>
    const float FrameTime = 0.1f;
    /// <summary>
    /// The scene the console is showing. It starts as GameScenes and changes only when a command
    /// asks for a scene. It decides which commands Run accepts and how Screen prints.
    /// </summary>
    static string loaded = "GameScenes";

    // Drops the running scene, builds GameScenes afresh and runs its first frame.
    public static void Build()
    {
        // AddComponent registers every behaviour with the engine loop. Without this Clear, the
        // previous scene's behaviours and queued Invoke calls would keep running next to the new
        // ones.
        EngineLoop.Clear();
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<settingCamera>();

        var manager = new GameObject("Manager");
        manager.AddComponent<ManagerController>();
        manager.AddComponent<Animator>();
        manager.AddComponent<LineGameOver>();
        if (ManagerAds.managerAds == null) // kept across scene loads
            new GameObject("ManagerAds").AddComponent<ManagerAds>();

        // Topbar is made and wired before the board, so its Awake runs first.
        Wire(Make<Topbar>("Topbar"));
        var board = Make<GameBoard>("GameBoard");
        board.gameObject.AddComponent<Animator>();
        Wire(board);
        // The Image goes on the ButtonSound object that Wire just created, starting on the SoundOn
        // sprite. Screen and the tests read that sprite.
        board.ButtonSound.gameObject.AddComponent<Image>().sprite = board.SoundOn;

        // Awake already ran inside AddComponent. A zero-length frame runs every Start and one
        // Update without letting any scaled time pass.
        EngineLoop.Frame(0);
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded: Wait(2) runs 20 frames, Wait(0.04f) runs none and
        // Wait(0.06f) runs one.
        for (var frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            EngineLoop.Frame(FrameTime);
    }

    public static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // Fills a script's public fields as the inspector does, each with an object of the field's name.
    static void Wire(MonoBehaviour script)
    {
        // Only public instance fields are filled, and fields of any other type keep their value. A
        // Component field's type is known only at run time, so Make<T> is called through
        // reflection. For example, a Button field named ButtonMenu gets a new GameObject
        // "ButtonMenu" carrying a Button, and that is the name Shown prints.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, new GameObject(field.Name));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
                field.SetValue(script, typeof(GameScene).GetMethod(nameof(Make)).MakeGenericMethod(field.FieldType).Invoke(null, new object[] { field.Name }));
    }

    public static void Main()
    {
        Build();
        Console.WriteLine(Screen());
        // The loop runs until ReadLine returns null at the end of input.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // RemoveEmptyEntries keeps repeated spaces from counting as words.
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("can't read: " + line);
                continue;
            }
            // Commands only ask for a scene through Application.LoadLevel, and this step performs
            // the load. GameScenes is rebuilt and Home drops every behaviour. When nothing was
            // asked, loadedLevelName is null, because Clear resets it, so loaded keeps its value.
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
        // pref works in either scene. It saves the value and asks for GameScenes, so the next pass
        // of Main rebuilds the scene, which then reads it, for example "pref BestScore 7".
        if (words.Length == 3 && words[0] == "pref" && int.TryParse(words[2], out var value))
        {
            PlayerPrefs.SetInt(words[1], value);
            Application.LoadLevel("GameScenes");
        }
        else if (loaded == "Home" || words.Length != 2)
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
        // Returning true lets Main carry out any scene load that the command asked for.
        return true;
    }

    // The names of the board's panels and buttons that are shown.
    public static string Shown()
    {
        var board = GameBoard.Instance;
        // Panels are listed first and buttons after them, each group in a fixed order, so a paused
        // board prints as Contain Pause ButtonMenu ButtonRestart ButtonResume ButtonSound
        // ButtonPause.
        return string.Join(" ", new[] { board.Contain, board.LevelComlete, board.Gameover, board.Pause, board.GameInfor }
            .Concat(new[] { board.ButtonMenu, board.ButtonRestart, board.ButtonResume, board.NextLevel, board.ButtonSound, board.ButtonPause }
                .Select(button => button.gameObject))
            .Where(gameObject => gameObject.activeSelf).Select(gameObject => gameObject.name));
    }

    static string Screen()
    {
        var board = GameBoard.Instance;
        // In Home, the text up to the sound part is replaced by a fixed label. The time scale, ad
        // count, saved prefs and loaded scene are printed in both scenes.
        return (loaded == "Home" ? "Home (not part of this code)" : $"clock {Topbar.Ins.Time.text} best {Topbar.Ins.BestScore.text}"
            + $" | shown {Shown()} | title {board.Title.sprite?.name} | score {board.Score.text} best {board.Best.text}"
            + $" | board {board.GetComponent<Animator>().playing} manager {ManagerController.Instance.GetComponent<Animator>().playing}"
            + $" | sound {board.ButtonSound.GetComponent<Image>().sprite.name} volume {AudioListener.volume}")
            + $" | timeScale {Time.timeScale} | ads {ManagerAds.managerAds.requests} | saved Level {PlayerPrefs.GetInt("Level")}"
            + $" NumTypeBall {PlayerPrefs.GetInt("NumTypeBall")} | loaded {loaded}";
    }
}
