using UnityEngine;

/// <summary>
/// Keeps the coin balance, each level's stars (bit i for StarType i) and the levels done in PlayerPrefs.
/// </summary>
public static class PlayerPrefsManipulator
{
    const int StarReward = 50;

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void SaveCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public static int GetStarsByLevel(int level)
    {
        return PlayerPrefs.GetInt("Stars" + level);
    }

    public static bool HasParticularStar(StarType star, int stars)
    {
        return (stars & (1 << (int)star)) != 0;
    }

    /// <summary>
    /// Saves the old stars with the new ones, and returns the coins each star pays: only a star
    /// won now and not saved before pays.
    /// </summary>
    public static int[] SaveStars(int level, bool[] obtained)
    {
        int stars = GetStarsByLevel(level);
        int[] coins = new int[obtained.Length];
        for (int i = 0; i < obtained.Length; i++)
        {
            if (obtained[i] && !HasParticularStar((StarType)i, stars))
            {
                stars |= 1 << i;
                coins[i] = StarReward;
            }
        }
        PlayerPrefs.SetInt("Stars" + level, stars);
        return coins;
    }

    public static void SetLevelDone()
    {
        PlayerPrefs.SetInt("Done" + SceneSingleton<LevelLoader>.Instance.CurrentLevel, 1);
    }
}
