/*
 * Drives the end-of-round overlay: the pause, game-over and level-complete panels with their
 * buttons, plus a mute toggle. Each Show method first calls ResetButton to hide every panel and
 * button, then turns on its own panel and buttons, freezes time with Time.timeScale = 0 and plays
 * the Animator's "Show" state. The button handlers either resume play or load a scene, and they
 * set time back to 1. The score and best score are read from ManagerController and written back to
 * it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameBoard : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach the board from their Start onward; a later
    /// board would overwrite it.
    /// </summary>
    public static GameBoard Instance;
    public Sprite ImgPause;
    public Sprite ImgGameOver;
    public Sprite ImgLevelComlete;
    public Sprite SoundOn;
    public Sprite SoundOff;

    public Button ButtonMenu;
    public Button ButtonRestart, ButtonResume, NextLevel, ButtonSound, ButtonPause;
    public Text Score, Best;               //Text chứa điểm số
    public GameObject NewBestImg;

    public Image Title;
    public GameObject LevelComlete,Gameover, Pause,GameInfor, Contain;

    private bool isMuted = false;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ButtonMenu.onClick.AddListener(ButtonMenuClick);
        ButtonRestart.onClick.AddListener(ButtonRestartClick);
        ButtonResume.onClick.AddListener(ButtonResumeClick);
        NextLevel.onClick.AddListener(ButtonNextLevelClick);
        ButtonSound.onClick.AddListener(ButtonSoundClick);
        ButtonPause.onClick.AddListener(ButtonPauseClick);

        // ResetButton switches Contain on, so Contain has to be hidden after it or the empty
        // overlay would show at startup.
        ResetButton();
        Contain.SetActive(false);
    }

    private void Update()
    {
        // The W, G and P keys call the same Show methods that gameplay and the pause button use.
        if(Input.GetKeyDown(KeyCode.W))
        {
            ShowLevelComplete();
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            ShowGameOver();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            ShowGamePause();
        }
    }

    private void ButtonPauseClick()
    {
        ManagerAds.managerAds.ShowAdmobFull();
        ShowGamePause();
    }

    private void ButtonMenuClick()
    {
        print("ButtonMenuClick");
        Application.LoadLevel("Home");
        // Time.timeScale is static and survives scene loads, so it must be set back from the 0
        // that the Show methods left.
        Time.timeScale = 1;
    }
    private void ButtonResumeClick()
    {
        print("ButtonResumeClick");
        Time.timeScale = 1;
        // Panels stay active; only the "Hide" animation removes them from view.
        GetComponent<Animator>().Play("Hide");
    }
    private void ButtonRestartClick()
    {
        LineGameOver.ins.isCollider = false;
        LineGameOver.ins.isGameOver = false;
        Application.LoadLevel("GameScenes");

        Time.timeScale = 1;
    }

    private void ButtonNextLevelClick()
    {
        // The next level is the current one plus one and is saved back. For example, finishing
        // level 14 gives 15, which selects 5 ball types.
        int level = ManagerController.Instance.Level() + 1;
        ManagerController.Instance.Level(level);

        if (level < 15)
        {
            PlayerPrefs.SetInt("NumTypeBall", 3);
        }
        else if(level < 30)
        {
            PlayerPrefs.SetInt("NumTypeBall", 5);
        }
        else if(level < 45)
        {
            PlayerPrefs.SetInt("NumTypeBall", 7);
        }
            

        // From level 45 on, the ball-type count is left unchanged and play returns to the Home
        // scene.
        if (level < 45)
        {
            Application.LoadLevel("GameScenes");
        }else
        {
            Application.LoadLevel("Home");
        }
    }

    void ButtonSoundClick()
    {
        // Both pause and volume are set so sounds stay silent either way.
        if (isMuted == false)
        {
            isMuted = true;
            AudioListener.pause = true;
            AudioListener.volume = 0;
            ButtonSound.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            isMuted = false;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            ButtonSound.GetComponent<Image>().sprite = SoundOn;
        }
    }

    public void ShowGameOver()
    {
        ManagerController.Instance.AniGameOver();

        // Invoke counts scaled time, so the 1.1 second delay lets the game-over animation play
        // before GameOver2 freezes time.
        Invoke("GameOver2", 1.1f);
    }
    private void GameOver2()
    {
        ManagerAds.managerAds.ShowAdmobFull();

        Title.sprite = ImgGameOver;
        ResetButton();

        Gameover.SetActive(true);
        ButtonMenu.gameObject.SetActive(true);
        ButtonRestart.gameObject.SetActive(true);

        UpdateInfor();

        // Freezing time comes after the panel setup. The Animator must play in unscaled time for
        // "Show" to run at 0.
        Time.timeScale = 0;
        GetComponent<Animator>().Play("Show");

    }

    public void ShowLevelComplete()
    {
        Title.sprite = ImgLevelComlete;
        ResetButton();

        LevelComlete.SetActive(true);
        ButtonMenu.gameObject.SetActive(true);
        ButtonRestart.gameObject.SetActive(true);
        NextLevel.gameObject.SetActive(true);

        UpdateInfor();

        Time.timeScale = 0;
        GetComponent<Animator>().Play("Show");
    }
    public void ShowGamePause()
    {
        Title.sprite = ImgPause;
        ResetButton();

        Pause.SetActive(true);
        ButtonMenu.gameObject.SetActive(true);
        ButtonRestart.gameObject.SetActive(true);
        ButtonResume.gameObject.SetActive(true);

        Time.timeScale = 0;
        GetComponent<Animator>().Play("Show");
        
    }
    /// <summary>
    /// Hides every panel and button so each Show method starts from nothing and enables only its
    /// own set.
    /// </summary>
    void ResetButton()
    {
        Title.SetNativeSize();
        Contain.SetActive(true);
        LevelComlete.SetActive(false);
        Gameover.SetActive(false);
        Pause.SetActive(false);
        GameInfor.SetActive(false);

        ButtonMenu.gameObject.SetActive(false);
        ButtonRestart.gameObject.SetActive(false);
        ButtonResume.gameObject.SetActive(false);
        NextLevel.gameObject.SetActive(false);
    }

    void UpdateInfor()
    {
        GameInfor.SetActive(true);

        Score.text = ManagerController.Instance.GetScore().ToString();

        int best = ManagerController.Instance.GetBestScore();


        // A strictly higher score becomes the new best. With score 120 and best 100, 120 is stored
        // and shown. A tie keeps the old best.
        if (ManagerController.Instance.GetScore() > best)
        {
            ManagerController.Instance.AddBestScore(ManagerController.Instance.GetScore());
            Best.text = Score.text;
        }
        else
        {
            Best.text = best.ToString();
        }
    }

}
