/*
 * Keeps the current score in a plain field and keeps the best score and the level in PlayerPrefs,
 * read back with defaults of 0 and 1. Awake publishes the instance through Instance, and
 * AniGameOver plays the GameOver state on this object's Animator.
 */
using UnityEngine;

public class ManagerController : MonoBehaviour
{
    public static ManagerController Instance;
    public int Score;               // current score, set by play

    private void Awake()
    {
        Instance = this;
    }

    public int GetScore()
    {
        return Score;
    }

    public int GetBestScore()
    {
        return PlayerPrefs.GetInt("BestScore", 0);
    }

    public void AddBestScore(int score)
    {
        PlayerPrefs.SetInt("BestScore", score);
    }

    public int Level()
    {
        return PlayerPrefs.GetInt("Level", 1);
    }

    public void Level(int level)
    {
        PlayerPrefs.SetInt("Level", level);
    }

    public void AniGameOver()
    {
        GetComponent<Animator>().Play("GameOver");
    }
}
