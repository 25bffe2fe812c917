/*
 * Remembers the requested level number, then loads the scene named Level plus that number.
 */
using UnityEngine.SceneManagement;

public class LevelLoader : GameSingleton<LevelLoader>
{
    public int CurrentLevel { get; private set; }

    public void LoadLevel(int level)
    {
        CurrentLevel = level;
        SceneManager.LoadScene("Level" + level);
    }
}
