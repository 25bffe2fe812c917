/*
 * Global coin balance backed by PlayerPrefsManipulator: AddCoins adds to it and UpdateCoins
 * replaces it, and both save at once.
 */
using UnityEngine;

public class GameData :GameSingleton<GameData> {
    private int coins;
    public int Coins { get {
            // A zero balance counts as not loaded, so while the player has no coins, every read
            // goes back to storage.
            if (coins == 0)
                coins = PlayerPrefsManipulator.GetCoins();
            return coins;
        } private set { coins = value; } }

    // Start is called before the first frame update
    void Start() {
        this.Coins = PlayerPrefsManipulator.GetCoins();
    }

    public void AddCoins(int count)
    {
        Coins += count;
        PlayerPrefsManipulator.SaveCoins(Coins);
    }

    public void UpdateCoins(int count)
    {
        this.Coins = count;
        PlayerPrefsManipulator.SaveCoins(this.Coins);
    }
}
