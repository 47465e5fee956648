/*
 * Runs the top bar's clock and shows the best score, ticking once a second from Start. The saved
 * play mode picks the direction: Map counts down from 180 seconds, while any other mode counts up
 * from _time. Update watches the countdown and, once it passes zero, triggers game over and stops
 * its own checks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Topbar : MonoBehaviour
{
    public delegate void OutTime();
    public static Topbar Ins;
    public Text Score;
    public Text BestScore;
    public Text Time;
    public int _time;
    TimeSpan _timeSpan;
    int _defaultTime;
    private int TypePlay;

    private void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        _defaultTime = 180;
        // With no saved mode the default is Map, so a fresh install starts in the countdown mode.
        TypePlay = PlayerPrefs.GetInt("TypePlay", (int) PlayTypes.Map);
        BestScore.text = ManagerController.Instance.GetBestScore().ToString();
        InvokeRepeating("CountTime", 1f, 1f);
    }
    public void CountTime()
    {
        if (TypePlay == (int) PlayTypes.Map)
        {
            // Example: the first tick turns 180 into 179, shown as 02:59; the 181st tick reaches
            // -1, which Update treats as time out.
            _defaultTime--;
            _time = _defaultTime;
        }
        else
        {
            _time++;
        }        
        _timeSpan = TimeSpan.FromSeconds(_time);
        Time.text = _timeSpan.Minutes.ToString("00") + ":" + _timeSpan.Seconds.ToString("00");
    }

    void Update()
    {
        if (TypePlay == (int) PlayTypes.Map && _time < 0)
        {
            GameBoard.Instance.ShowGameOver();
            // Disabling the component stops Update, so game over is requested only once.
            enabled = false;
        }
    }

   
}
