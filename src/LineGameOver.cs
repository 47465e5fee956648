/*
 * Holds two game-over flags and publishes the last awoken instance through ins.
 */
using UnityEngine;

public class LineGameOver : MonoBehaviour
{
    public static LineGameOver ins;
    public bool isCollider, isGameOver;

    private void Awake()
    {
        ins = this;
    }
}
