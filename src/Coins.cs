/*
 * Keeps a working copy of the coin balance for purchases made before a level starts. When the
 * level manager raises GameStarted, it writes that copy back to GameData and hides the parent
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    private Text text;
    private int coins;
    // Start is called before the first frame update
    void Start() {
        text = GetComponent<Text>();
        coins = SceneSingleton<GameData>.Instance.Coins;
        UpdateText();
        SceneSingleton<LevelManagerScript>.Instance.GameStarted += DoChanges;
    }


    private void DoChanges()
    {
        SceneSingleton<GameData>.Instance.UpdateCoins(coins);
        transform.parent.gameObject.SetActive(false);
    }

    private void UpdateText()
    {
        text.text = coins.ToString();
    }

    public bool Bought(int price)
    {
        // A price equal to the balance is allowed. With 50 coins, a price of 80 returns false and
        // leaves the balance untouched.
        if (coins < price)
        {
            return false;
        }
        coins -= price;
        UpdateText();
        return true;
    }

    public void Returned(int price)
    {
        coins += price;
        UpdateText();
    }
}
