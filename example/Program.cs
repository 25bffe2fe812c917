// The start. Unity cannot run here, so this does the engine's part: when SceneManager loads a
// scene, it builds that scene's objects in code as the scene file would (each root inactive until
// its fields and children are set), then it plays the game through Host's frames and clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.FunctionScripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Parentless objects made for the scene being built; they stay inactive until Build has
    /// finished the whole scene, then all are switched on and the list is emptied.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    static Program()
    {
        // Every LoadScene, including those that game code makes through LevelLoader or menu
        // buttons, rebuilds that scene here; the static constructor hooks this before Main's body
        // runs.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    public static void Main()
    {
        Load("MainMenu");
        Click("Sound");
        Say("sound icon: " + Find<Image>("Icon").sprite.name);
        Click("Sound");
        Say("sound icon: " + Find<Image>("Icon").sprite.name);
        // At the default step of 1/64 s, 0.1 s rounds 6.4 to 6 frames.
        Host.Run(0.1f);
        Click("Play");
        Host.Run(0.1f);
        Say("coins: " + Find<Text>("Coins").text);
        Click("WatchAd");
        Say("reward: " + Find<Text>("Reward").text + " at y " + Find<Text>("Reward").rectTransform.anchoredPosition.y + ", coins: " + Find<Text>("Coins").text);
        Host.Run(1.1f);
        Say("coins after the reward rose: " + Find<Text>("Coins").text);
        Click("NextArrow");
        Host.Run(0.6f);
        Say("world 2 background alpha: " + Find<Image>("World2").color.a + ", arrows on: " + Find<Button>("NextArrow").interactable);
        Click("Level1");
        Host.Run(0.1f);
        Say("level " + SceneSingleton<LevelLoader>.Instance.CurrentLevel);
        var tutorial = Find<InGameTutorial>("Tutorial");
        // Find gives null once the tutorial object is destroyed or inactive, and the
        // Object-to-bool conversion then ends the loop; Single throws unless exactly one part is
        // active on each pass.
        while (tutorial)
        {
            Say("tutorial shows: " + tutorial.TutorialParts.Single(part => part.activeSelf).name);
            Click("Next");
            Host.Run(0.1f);
        }
        Click("BuyBigDestruction");
        Say("shop balance after buying for 30: " + Find<Text>("ShopCoins").text);
        Click("Play");
        // Find returns null for a missing or inactive shop, so this prints False once it is gone
        // or switched off.
        Say("shop open: " + (Find<Transform>("Shop") != null) + ", balance: " + GameData.Instance.Coins);
        Enter("Star", "Boulder");
        Say("star collected: " + LevelManagerScript.Instance.StarCollected);
        Find<Boulder>("Boulder").DestroyBoudler();
        // Runs 70 frames, longer than the one-second default Lifetime of ParticlesCache.
        Host.Run(1.1f);
        // Sparks names both the prefab root and its copies, since EmitParts names each copy after
        // the prefab; Find picks the newest active one.
        Say("boulder there: " + (Find<Transform>("Boulder") != null) + ", particles at x " + Find<Transform>("Sparks").position.x);
        Enter("Goal", "Worm1");
        Host.Run(1f);
        // Each star's own Reward label is found through its parent; the query is lazy and only
        // runs inside string.Join below, after the end screen is up.
        var stars = Enumerable.Range(1, 3).Select(i => Find<Text>("Reward", Find<Transform>("Star" + i)).text);
        // GetStarsByLevel returns the saved bit mask, where bit i marks StarType i, not a count.
        Say("end screen at x " + Find<Transform>("EndScreen").localPosition.x + ", stars won: " + EndScreenView.Instance.GetStars() + ", paid " + string.Join(" ", stars) + ", saved bits: "
            + PlayerPrefsManipulator.GetStarsByLevel(1) + ", balance: " + GameData.Instance.Coins);
        Click("NextButton");
        Say("level " + SceneSingleton<LevelLoader>.Instance.CurrentLevel);
    }

    static void Say(string line) => Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + line);

    /// <summary>
    /// LoadScene destroys the old roots and builds the new scene through sceneLoaded; the frame
    /// after it runs each new component's Start and one Update.
    /// </summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    // The newest active component of that name (under that parent).
    public static T Find<T>(string name, Component parent = null) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(c => c.name == name && (parent == null || c.transform.parent == parent.transform));

    public static void Click(string button) => Host.Click(Find<Button>(button));

    // The physics' part: a collider enters a trigger that still has its own collider.
    public static void Enter(string trigger, string other)
    {
        // The message goes to every MonoBehaviour on the trigger that has an OnTriggerEnter2D
        // method, with the other object's collider as argument.
        var target = Find<Transform>(trigger).gameObject;
        if (target.GetComponent<Collider2D>() != null)
            target.SendMessage("OnTriggerEnter2D", Find<Collider2D>(other));
    }

    /// <summary>
    /// A root starts inactive so that components added to it, or to its children, do not Awake
    /// before their fields are set; a child simply follows its root's state.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        else
        {
            go.SetActive(false);
            roots.Add(go);
        }
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The Button sits on an Image object; the cast holds because every GameObject here gets a
    /// RectTransform. Without onClick the button does nothing when clicked.
    /// </summary>
    static RectTransform Btn(string name, Transform parent, UnityAction onClick = null)
    {
        var button = Make<Image>(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return (RectTransform)button.transform;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static void Build(string scene)
    {
        // Made first on every load, since LoadScene destroys all unkept roots; being first in
        // roots, it is also the first to wake.
        Make<Reporter>("Reporter").gameObject.AddComponent<ReporterGUI>();
        if (scene == "MainMenu")
            MainMenu();
        else if (scene == "LevelSelect")
            LevelSelect();
        else
            Level();
        foreach (var root in roots)
            root.SetActive(true);
        roots.Clear();
    }

    static void MainMenu()
    {
        var canvas = Make<CanvasProcessor>("Canvas");
        Btn("Play", canvas.transform, canvas.PlayClicked);
        // SoundManager.PlaySound takes the AudioSource from its own object, so both go on one
        // object.
        Make<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
        var sound = Make<AudioSwitch>("Sound");
        sound.gameObject.AddComponent<Button>();
        sound.AudioOn = new Sprite { name = "AudioOn" };
        sound.AudioOff = new Sprite { name = "AudioOff" };
        sound.clip = new AudioClip { name = "Click" };
        // The icon starts on the AudioOn sprite, matching SoundManager, which starts with sound
        // on.
        Make<Image>("Icon", sound.transform).sprite = sound.AudioOn;
        Make<GooglePlayHandler>("GooglePlay");
    }

    static void LevelSelect()
    {
        var canvas = Make<CanvasProcessor>("Canvas");
        Btn("Back", canvas.transform, canvas.BackClicked);
        var worlds = Make<WorldChangingScript>("Worlds");
        var scroller = Make<LevelScrollerController>("Scroller", worlds.transform);
        // With two worlds NextWorld alternates: 1 % 2 + 1 = 2, then 2 % 2 + 1 = 1.
        scroller.WorldCount = 2;
        worlds.BackgroundImages = new[] { Make<Image>("World1", worlds.transform).rectTransform, Make<Image>("World2", worlds.transform).rectTransform };
        worlds.BackgroundImages[1].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        worlds.WorldColors = new[] { new Color(0.3f, 0.8f, 0.3f), new Color(0.9f, 0.5f, 0.2f) };
        worlds.Arrows = new[] { Btn("PreviousArrow", worlds.transform, scroller.PreviousWorld), Btn("NextArrow", worlds.transform, scroller.NextWorld) };
        worlds.Buttons = new[] { Btn("Level1", worlds.transform, () => SceneSingleton<LevelLoader>.Instance.LoadLevel(1)) };
        worlds.CoinsText = Txt("Coins", worlds.transform);
        var ad = Make<AdManager>("AdPanel");
        ad.WatchAdButton = Btn("WatchAd", ad.transform).GetComponent<Button>();
        ad.InfoText = Txt("Info", ad.transform);
        ad.RewardText = Txt("Reward", ad.transform);
        ad.ValueText = worlds.CoinsText;
    }

    static void Level()
    {
        var manager = Make<LevelManagerScript>("LevelManager");
        var canvas = Make<CanvasProcessor>("Canvas");
        Btn("MainMenu", canvas.transform, canvas.MainMenuClicked);
        Btn("Restart", canvas.transform, canvas.RestartClicked);

        var shop = Make("Shop").transform;
        // The shop's balance label carries the Coins script; the buy button and its child return
        // button change it by 30.
        var coins = Txt("ShopCoins", shop).gameObject.AddComponent<Coins>();
        var item = Btn("BuyBigDestruction", shop, () => coins.Bought(30));
        item.localScale = new Vector3(0.3f, 0.3f, 1);
        item.gameObject.AddComponent<GUIOffseting>().poradi = (int)PowerUpType.BigDestruction;
        Btn("ReturnBigDestruction", item, () => coins.Returned(30));
        Btn("Play", shop, manager.StartGame);

        var tutorial = Make<InGameTutorial>("Tutorial");
        // Each tutorial part is a text object named and labelled after its topic, all hidden so
        // that only the tutorial script decides which one shows.
        tutorial.TutorialParts = new[] { "Boulders", "Star", "Worms" }.Select(part => Txt(part, tutorial.transform, part).gameObject).ToArray();
        foreach (var part in tutorial.TutorialParts)
            part.SetActive(false);
        Btn("Next", tutorial.transform, tutorial.ClickedNext);

        var end = Make("EndScreen").transform;
        var ratings = Make("Ratings", end).transform;
        var stars = Make("Stars", ratings).transform;
        for (int i = 1; i <= 3; i++)
            Txt("Reward", Make<Image>("Star" + i, stars).transform);
        Btn("MenuButton", end);
        Btn("NextButton", end);
        Btn("RestartButton", end);
        var view = end.gameObject.AddComponent<EndScreenView>();
        view.StarRatings = (RectTransform)ratings;
        view.DefeatText = Txt("Defeat", end, "All the worms are lost").rectTransform;
        view.DoneColor = new Color(1, 0.85f, 0);

        for (int i = 1; i <= 2; i++)
        {
            // The Animator goes on first because WormScript.Save reaches it through GetComponent.
            var worm = Make<Animator>("Worm" + i);
            worm.tag = "Savior";
            worm.gameObject.AddComponent<Collider2D>();
            worm.gameObject.AddComponent<WormScript>();
            worm.gameObject.AddComponent<AnimatorTest>();
        }
        Make<Collider2D>("Goal").gameObject.AddComponent<WinningTrigger>();
        var star = Make<Collider2D>("Star").gameObject;
        star.AddComponent<CollectingStar>();
        star.AddComponent<Rotate>();
        var boulder = Make<Collider2D>("Boulder");
        boulder.tag = "Boulder";
        boulder.transform.position = new Vector3(2, 1, 0);
        boulder.gameObject.AddComponent<Boulder>();
        var particles = Make<ParticlesCache>("ParticlesCache");
        particles.ParticlesPrefab = Make<OakMonoBehaviour>("Sparks").gameObject;
        Make<BlockFactory>("BlockFactory").BlockPreafab = Make<Block>("Block").gameObject;
    }
}
