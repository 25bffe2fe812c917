/*
 * End-of-level panel that starts 2000 units to the left. LevelEnd slides it in and rates the run
 * against the saved ratio with three star conditions. It then either shows the defeat text or,
 * after the colour tween, stores the stars and pays their coins. Conditions, star images and
 * reward labels share indexes 0 to 2.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EndScreenView : SceneSingleton<EndScreenView> {
    private Image[] Stars;
    private Text[] Rewards;
    public RectTransform StarRatings;
    public RectTransform DefeatText;

    private Vector3 _defeatActivePosition;
    private Vector3 _endScreenActivePosition;

    private Button NextButton;
    private Button MainMenuButton;
    private Button RestartButton;

    private RectTransform _rt;

    public Color DoneColor;
    float _animationTime = 0.75f;
    bool[] _obtained = new bool[3];
    private int _stars;

    /// <summary>
    /// Index 0 needs a ratio above 0.95, index 1 any ratio above zero, and index 2 a collected
    /// level star.
    /// </summary>
    private ConditionDelegate[] _conditions = new ConditionDelegate[3];

    protected override void Awake() {
        base.Awake();
        _conditions[0] = IsAbleToGetWormStar;
        _conditions[1] = IsAbleToGetDoneStar;
        _conditions[2] = IsAbleToGetStarStar;

        // These are found by their path under Ratings/Stars, so renaming the children breaks
        // Awake.
        Stars = new Image[] {
            transform.Find("Ratings").Find("Stars").Find("Star1").GetComponent<Image>(),
            transform.Find("Ratings").Find("Stars").Find("Star2").GetComponent<Image>(),
            transform.Find("Ratings").Find("Stars").Find("Star3").GetComponent<Image>()
        };

        Rewards = new Text[3];
        for (int i = 0; i < Stars.Length; i++) {
            Rewards[i] = Stars[i].GetComponentInChildren<Text>();
        }
        _defeatActivePosition = DefeatText.anchoredPosition;
        // The active positions are kept so the later tweens can bring the panels back from off
        // screen.
        DefeatText.anchoredPosition = _defeatActivePosition + Vector3.left * 2000f;
        _rt = GetComponent<RectTransform>();
        _endScreenActivePosition = _rt.anchoredPosition;
        _rt.anchoredPosition = _endScreenActivePosition + Vector3.left * 2000f;

        MainMenuButton = transform.Find("MenuButton").GetComponent<Button>();
        NextButton = transform.Find("NextButton").GetComponent<Button>();
        RestartButton = transform.Find("RestartButton").GetComponent<Button>();

        MainMenuButton.onClick.AddListener(SceneSingleton<LevelManagerScript>.Instance.MainMenuClicked);
        NextButton.onClick.AddListener(SceneSingleton<LevelManagerScript>.Instance.ClikedNext);
        RestartButton.onClick.AddListener(SceneSingleton<LevelManagerScript>.Instance.RestartClicked);

        foreach (var item in Stars) {
            item.color = Color.black;
        }
    }

    public int GetStars() { return _stars; }

    public void LevelEnd(float savedRatio) {
        PrepareStars();
        FlyIn();
        // Example: a ratio of 0.5 with no star collected gives false, true, false and a _stars
        // value of 1. A ratio of 0.96 with the star collected gives all three.
        for (int i = 0; i < _conditions.Length; i++) {
            ColorInStar(i, _conditions[i](savedRatio));
            // This overwrites what PrepareStars loaded, so _obtained and _stars describe only this
            // run.
            _obtained[i] = _conditions[i](savedRatio);
        }
        _stars = _obtained.Count(x => x);
        // The Done star (ratio above zero) decides success. Without it nothing is saved and no coins
        // are paid.
        if (!_obtained[(int)StarType.Done]) {
            StarRatings.gameObject.SetActive(false);
            LeanTween.move(DefeatText, _defeatActivePosition, _animationTime);
        } else {
            // SaveStars is invoked by name after the 0.75 second tween, so renaming it silently
            // stops saving and payout.
            Invoke("SaveStars", _animationTime);
        }
    }

    void SaveStars()
    {
        if(_obtained[(int)StarType.Done])
        {
            PlayerPrefsManipulator.SetLevelDone();
        }
        // The returned array holds one coin amount per star. The sum is added to GameData, and
        // each amount appears on its star's label.
        var coins = PlayerPrefsManipulator.SaveStars(SceneSingleton<LevelLoader>.Instance.CurrentLevel,_obtained);
        SceneSingleton<GameData>.Instance.AddCoins(coins.Sum());
        SetValues(coins);
    }

    void SetValues(int[] vals)
    {
        // The loop runs over vals, so the array may have at most three entries, one per label.
        for (int i = 0; i < vals.Length; i++)
        {
            Rewards[i].text = "+" + vals[i];
        }
    }



    void PrepareStars()
    {

        for (int i = 0; i < Stars.Length; i++)
        {
            // Stars already stored for this level are tinted here, but ColorInStar then resets
            // each star to black and tints only those earned now.
            _obtained[i] = PlayerPrefsManipulator.HasParticularStar((StarType)i, PlayerPrefsManipulator.GetStarsByLevel(SceneSingleton<LevelLoader>.Instance.CurrentLevel));

            if (_obtained[i])
            {
                PresetStar(i);
            } 
        }
    }

    void PresetStar(int starPos)
    {
        Stars[starPos].color = DoneColor;
    }


    bool IsAbleToGetWormStar(float saveRatio) {
        // The comparison is strict: a ratio of exactly 0.95 does not earn this star.
        return saveRatio > 0.95f;
    }
    bool IsAbleToGetDoneStar(float saveRatio) {
        return saveRatio > 0;
    }
    /// <summary>
    /// The ratio is ignored; the parameter only fits ConditionDelegate.
    /// </summary>
    bool IsAbleToGetStarStar(float dummy) {
        return SceneSingleton<LevelManagerScript>.Instance.StarCollected;
    }

    public void FlyIn() {
        LeanTween.move(_rt, _endScreenActivePosition, 1f);
    }
    void ColorInStar(int i, bool obtained) {
        Stars[i].color = Color.black;
        if (obtained) {

            LeanTween.color(Stars[i].rectTransform, DoneColor, _animationTime);
        }
    }

}

public delegate bool ConditionDelegate(float savedRatio);
