/*
 * Reacts when the level scroller changes the displayed world: cross-fades the old and new
 * backgrounds, recolors arrows and buttons to the new world's color, and disables the arrows for
 * half a second. Also shows the coin count on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldChangingScript : MonoBehaviour {
	
	public RectTransform[] BackgroundImages;
	public Color[] WorldColors;
	public RectTransform[] Arrows;
	public RectTransform[] Buttons;
	
	public Text CoinsText;
	
	void Awake()
	{
		var looper = GetComponentInChildren<LevelScrollerController>();
		looper.WorldInDisplayChanged += OnWorldInDisplayChanged;
		print (looper.name);
		
		CoinsText.text = GameData.Instance.Coins.ToString();
	}
	
	void OnWorldInDisplayChanged(int oldWorld, int newWorld)
	{
		Invoke("ReleaseArrows", 0.5f);
		
		for (int i = 0; i < Arrows.Length; i++) {
			Arrows[i].GetComponent<Button>().interactable = false;
		}
		
		// World numbers are 1-based, so world 1 maps to index 0.
		LeanTween.alpha(BackgroundImages[oldWorld-1], 0f, 0.5f);
		LeanTween.alpha(BackgroundImages[newWorld-1], 1f, 0.5f);
		
		ChangeColor(newWorld-1);
	}
	
	void ReleaseArrows()
	{
		for (int i = 0; i < Arrows.Length; i++) {
			Arrows[i].GetComponent<Button>().interactable = true;
		}
	}
	
	void ChangeColor(int colorIndex)
	{
		for (int i = 0; i < Arrows.Length; i++) {
			LeanTween.color (Arrows[i], WorldColors[colorIndex], 0.5f);
		}
		
		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.color(Buttons[i], WorldColors[colorIndex], 0.5f);
		}
	}
}
