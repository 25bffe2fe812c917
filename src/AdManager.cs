/*
 * Plays a rewarded video ad when the button is clicked and acts on the result. A finished view
 * credits Reward coins to GameData and animates a "+Reward" label. A skipped or failed view shows
 * a message that clears itself after 3.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
	public Button WatchAdButton;
	public Text InfoText;
	public Text RewardText;
	public Vector2 RewardTextDefaultPosition;
	public Text ValueText;

	public int Reward = 100;

	private void Start() {
		WatchAdButton.onClick.AddListener(() => ShowAd());
		// Captured once, so every reward animation starts 50 units below this spot and rises back
		// to it.
		RewardTextDefaultPosition = RewardText.rectTransform.anchoredPosition;
	}

	private void ShowAd() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleAd;
		Advertisement.Show("rewardedVideo", options);
	}

	private void HandleAd(ShowResult result) {
		if (result == ShowResult.Finished) {
			SceneSingleton<GameData>.Instance.AddCoins(Reward);
			DoRewardAnimation();
		} else if (result == ShowResult.Skipped) {
			InfoText.text = "If you want to obtain reward, don't skip ad!";
			// Cancelling first restarts the 3.5 second timer, so an older pending call cannot
			// clear a newer message early.
			CancelInvoke("HideText");
			Invoke("HideText", 3.5f);
		} else if (result == ShowResult.Failed) {
			InfoText.text = "Sorry, creating ad failed. Please try again later!";
			CancelInvoke("HideText");
			Invoke("HideText", 3.5f);
		}
	}

	private void HideText()
	{
		InfoText.text = string.Empty;
	}

	private void DoRewardAnimation()
	{
		RewardText.text = "+" + Reward;
		RewardText.rectTransform.anchoredPosition = RewardTextDefaultPosition + Vector2.down * 50f;
		LeanTween.moveLocalY(RewardText.gameObject, RewardTextDefaultPosition.y, 1f)
			.onComplete = () => {
				RewardText.text = string.Empty;
				// The counter is refreshed only when the tween completes, so it changes after the
				// label has finished rising.
				ValueText.text = SceneSingleton<GameData>.Instance.Coins.ToString();
			};
	}
}
