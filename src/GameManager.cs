using UnityEngine;

/// <summary>
/// The level's shared state: game over, win, the ad pause, the player's health and the level name.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public bool GameOver;
    public bool GameWin;
    public bool reklamzamani;
    public bool reklamgosterildi;
    public int currentHealth;
    public string SimdikiLevelismi;
}
