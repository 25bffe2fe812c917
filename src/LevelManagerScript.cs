/*
 * Level-wide singleton: StartGame raises GameStarted, CollectStar marks the star, each saved worm
 * ends the level with the share saved, and the menu, next and restart methods reload scenes, the
 * last two through LevelLoader.
 */
using System;
using UnityEngine.SceneManagement;

public class LevelManagerScript : SceneSingleton<LevelManagerScript>
{
    public event Action GameStarted;
    public bool StarCollected { get; private set; }
    private int _savedWorms;

    public void StartGame()
    {
        if (GameStarted != null)
            GameStarted();
    }

    public void CollectStar()
    {
        StarCollected = true;
    }

    /// <summary>
    /// Ends the level with the share of the level's worms saved so far.
    /// </summary>
    public void WormSaved()
    {
        _savedWorms++;
        // With two active worms the first save passes 1 / 2 = 0.5; only active WormScripts are
        // counted.
        SceneSingleton<EndScreenView>.Instance.LevelEnd((float)_savedWorms / FindObjectsOfType<WormScript>().Length);
    }

    public void MainMenuClicked()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ClikedNext()
    {
        SceneSingleton<LevelLoader>.Instance.LoadLevel(SceneSingleton<LevelLoader>.Instance.CurrentLevel + 1);
    }

    public void RestartClicked()
    {
        SceneSingleton<LevelLoader>.Instance.LoadLevel(SceneSingleton<LevelLoader>.Instance.CurrentLevel);
    }
}
