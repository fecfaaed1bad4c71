// What Unity's scene and prefab files would hold: the Home, GamePlay and Inventory scenes, built in
// plain code with every field the scripts read, and blank placeholder prefabs.
using System.Reflection;
using Controller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These prefabs are made once, outside any scene load. Host.Created therefore leaves them out
    /// of the scene, so they get no calls and are shared by every later load.
    /// </summary>
    private static GameObject[] _players, _cars, _sewers, _people;
    private static GameObject _mailbox, _trash;

    public static void Register()
    {
        // The paper needs the tag "Paper", which BoxController checks before counting a delivery.
        // It also needs a Rigidbody2D, whose velocity PlayerController sets when throwing. Its 0.5
        // box is a trigger.
        var paper = Prefab("Paper", 0.5f, true);
        paper.tag = "Paper";
        paper.AddComponent<Rigidbody2D>();
        // All three player prefabs share the one paper prefab.
        _players = new[] { Player("Player1", paper), Player("Player2", paper), Player("Player3", paper) };
        _cars = new[] { Prefab("Car", 2f, false) };
        _people = new[] { Prefab("Person", 1f, false) };
        // The mailbox's 1.5 trigger box is what meets a thrown paper. Trash and Sewer have size 0,
        // so they get no collider and take no part in physics.
        _mailbox = Prefab("Mailbox", 1.5f, true);
        _mailbox.AddComponent<BoxController>();
        _trash = Prefab("Trash", 0f, false);
        _sewers = new[] { Prefab("Sewer", 0f, false) };
        // These names must match the ones given to Host.Start and SceneManager.LoadScene.
        Host.Register("Home", Home);
        Host.Register("GamePlay", GamePlay);
        Host.Register("Inventory", Inventory);
    }

    private static void Home()
    {
        // The builder runs while Host is loading, so no OnEnable fires until it has finished.
        // Every field below is therefore set before any script reads it, whatever order the
        // assignments come in.
        var home = new GameObject("HomeManager").AddComponent<HomeManager>();
        home.AndroidAppId = "com.example.paperthrow";
        home.HomeCanvas = Make("HomeCanvas", null);
        home.CoinText = Label("Coin", home.HomeCanvas);
        Click("Play", home.HomeCanvas, home.GoToGamePlayScene);
        Click("Challenge", home.HomeCanvas, home.OpenChallengeCanvas);
        Click("Store", home.HomeCanvas, home.GoToStoreScene);
        Click("Rate", home.HomeCanvas, home.GoToStarScene);
        var challenge = home.ChallengeCanvas = Make("ChallengeCanvas", null, false);
        // Each name must be a private field declared on HomeManager. Label turns "_scoreLevel"
        // into an object named "ScoreLevel".
        foreach (var field in new[] { "_scoreLevel", "_scoreValue", "_distanceLevel", "_distanceValue" })
            Set(home, field, Label(field, challenge));
        Click("ScoreChallenge", challenge, home.GoToChallengeScore);
        Click("DistanceChallenge", challenge, home.GoToChallengeDistance);
        Click("Back", challenge, home.OpenHomeCanvas);
        var quit = home.ComfirmQuitPanel = Make("ComfirmQuitPanel", null, false);
        Click("Quit", quit, home.QuitApp);
        Click("Cancel", quit, () => quit.SetActive(false));
        // The out argument fills home.Anim with the Animator made on the same Fade object.
        home.Black = Fade(out home.Anim);
    }

    private static void GamePlay()
    {
        var manager = new GameObject("GameManager");
        var game = manager.AddComponent<GameManager>();
        // All four toggle scripts sit on the GameManager object beside GameManager.
        manager.AddComponent<GameManager_ToggleMenu>();
        manager.AddComponent<GameManager_TogglePause>();
        manager.AddComponent<GameManager_ToggleGameOver>();
        manager.AddComponent<GameManager_ToggleRevival>();
        game.SoundEffect = manager.AddComponent<AudioSource>();
        game.PlayerPrefabs = _players;
        game.FadeImage = Fade(out game.FadeAnim);

        var main = game.MainCanvas = Make("MainCanvas", null);
        game.DistanceTextMainCanvas = Label("Distance", main);
        game.ScoreTextMainCanvas = Label("Score", main);
        // LeftFire and RightFire get no listener here. They are only handed to GameManager as
        // fields.
        game.LeftFireBtn = Click("LeftFire", main, null);
        game.RightFireBtn = Click("RightFire", main, null);
        Click("Menu", main, game.OnMenuToggleEvent);
        game.Joystick = Make("Joystick", main).AddComponent<Joystick>();
        // This is the screen point that Joystick measures drags from.
        game.Joystick.transform.position = new Vector3(150f, 150f, 0f);

        var menu = game.MenuCanvas = Make("MenuCanvas", null, false);
        Click("Resume", menu, game.OnResumeToggleEvent);
        Click("Restart", menu, game.OnRestartToggleEvent);
        Click("Home", menu, game.OnOpenHomeSceneEvent);
        Click("Inventory", menu, game.OnOpenInventoryEvent);

        var over = game.GameOverDefaultCanvas = Make("GameOverDefaultCanvas", null, false);
        game.DistanceTextOverCanvas = Label("OverDistance", over);
        game.ScoreTextOverCanvas = Label("OverScore", over);
        game.CoinText = Label("Coin", over);
        // ButtonRevival holds the button's GameObject, not the Button.
        game.ButtonRevival = Click("Revival", over, game.OnRevivalToggleEvent).gameObject;
        Click("Restart", over, game.OnRestartToggleEvent);
        Click("Home", over, game.OnOpenHomeSceneEvent);

        var challenge = game.GameOverChallengeCanvas = Make("GameOverChallengeCanvas", null, false);
        foreach (var field in new[] { "_title", "_message", "_scoreDistance", "_scoreDistanceValue", "_earnCoin" })
            Set(game, field, Label(field, challenge));
        Set(game, "_playAgainButton", Click("PlayAgain", challenge, game.OnRestartToggleEvent));
        Set(game, "_continueButton", Click("Continue", challenge, game.OnContinueChallenge));
        Set(game, "_revivalChallengeButton", Click("RevivalChallenge", challenge, game.OnRevivalToggleEvent));
        Click("Home", challenge, game.OnOpenHomeSceneEvent);

        var notification = game.NotificationCanvas = Make("NotificationCanvas", null, false);
        // The message Text lives inside the notification canvas it belongs to.
        Set(notification.AddComponent<NotificaitonController>(), "_messageText", Label("Notification", notification));

        Set(new GameObject("SpawnEnemy").AddComponent<SpawnEnemy>(), "_carPrefabs", _cars);
        var boxes = new GameObject("SpawnMailBox").AddComponent<SpawnMailBox>();
        Set(boxes, "_mailboxPrefab", _mailbox);
        Set(boxes, "_trashPrefab", _trash);
        Set(boxes, "_sewers", _sewers);
        var people = new GameObject("SpawnPeople").AddComponent<SpawnPeople>();
        people.ListPersonPrefab = _people;
        // This range lies inside the |x| ≤ 8 window in which Game.Show lists sprites.
        people.SpawnPositionX = new Vector2(-7.5f, 7.5f);
    }

    private static void Inventory()
    {
        var manager = new GameObject("InventoryManager");
        var inventory = manager.AddComponent<InventoryManager>();
        var enterprise = manager.AddComponent<EnterPriseManager>();
        var panels = manager.AddComponent<ControlPanel>();
        // Inventory labels and the Home button have no parent, so they stay shown whichever tab is
        // active.
        inventory.CoinText = Label("Coin", null);
        inventory.Timer = Label("Timer", null);
        inventory.Black = Fade(out inventory.Anim);
        Click("Home", null, inventory.GoToHomeScene);
        var notEnough = inventory.NotEnoughCoin = Make("NotEnoughCoin", null, false);
        Click("CloseNotEnoughCoin", notEnough, () => notEnough.SetActive(false));

        // The three tabs share one ToggleGroup on the manager, with Upgrade on at the start. Each
        // tab calls ToggleChange whenever its value changes, both to on and to off.
        var tabs = manager.AddComponent<ToggleGroup>();
        panels.UpgradeToggle = Toggle("Upgrade", null, tabs, true);
        panels.NewSkinToggle = Toggle("NewSkin", null, tabs, false);
        panels.EnterpriseToggle = Toggle("Enterprise", null, tabs, false);
        foreach (var tab in new[] { panels.UpgradeToggle, panels.NewSkinToggle, panels.EnterpriseToggle })
            tab.onValueChanged.AddListener(isOn => panels.ToggleChange());

        // Only the Upgrade panel starts active, which matches Upgrade being the tab that is on.
        var upgrade = (panels.UpgradePanel = Make("UpgradePanel", null)).AddComponent<UpgradeManager>();
        upgrade.LevelText = Label("Level", upgrade.gameObject);
        upgrade.LevelCoinText = Label("LevelCoin", upgrade.gameObject);
        upgrade.EarnCoinText = Label("EarnCoin", upgrade.gameObject);
        upgrade.UpgradeButton = Click("UpgradeLevel", upgrade.gameObject, upgrade.UpgradeLevel);

        panels.NewSkinPanel = Make("NewSkinPanel", null, false);
        var skins = panels.NewSkinPanel.AddComponent<ToggleGroup>();
        Skin(skins, "1", "Paper Boy", -1);
        Skin(skins, "2", "Runner", 500);
        Skin(skins, "3", "Racer", 1500);

        panels.EnterprisePanel = Make("EnterprisePanel", null, false);
        // Both managers get the same array instance, so they see the same two offices.
        enterprise.Offices = inventory.Offices = new[]
        {
            Office(panels.EnterprisePanel, "Office1", 500, 240),
            Office(panels.EnterprisePanel, "Office2", 1500, 480)
        };
    }

    private static void Skin(ToggleGroup group, string number, string skinName, int coin)
    {
        // The skin objects are named "1", "2" and "3". Their buttons and toggles carry the number
        // ("BuySkin2", "SelectSkin2"), so each can be clicked by a unique name. Every select
        // toggle joins the panel's group.
        var skin = Make(number, group.gameObject).AddComponent<SkinController>();
        skin.SkinName = skinName;
        skin.SkinCoin = coin;
        skin.BuyPanel = Make("BuyPanel", skin.gameObject);
        skin.BuyBtn = Click("BuySkin" + number, skin.BuyPanel, null);
        skin.BuyText = Label("SkinCoin" + number, skin.BuyPanel);
        skin.SelectPanel = Make("SelectPanel", skin.gameObject);
        skin.SelectToggle = Toggle("SelectSkin" + number, skin.SelectPanel, group, false);
        skin.SelectText = Label("SkinName" + number, skin.SelectPanel);
    }

    private static GameObject Office(GameObject panel, string officeName, int buyCoin, int earnCoin)
    {
        var office = Make(officeName, panel).AddComponent<OfficeController>();
        office.BuyCoin = buyCoin;
        office.EarnCoin = earnCoin;
        office.BuyPanel = Make("BuyPanel", office.gameObject);
        office.BuyBtn = Click("Buy" + officeName, office.BuyPanel, null);
        office.BuyText = Label(officeName + "Price", office.BuyPanel);
        office.ClaimPanel = Make("ClaimPanel", office.gameObject);
        office.ClaimBtn = Click("Claim" + officeName, office.ClaimPanel, null);
        office.ClaimText = Label(officeName + "Coin", office.ClaimPanel);
        return office.gameObject;
    }

    /// <summary>
    /// The parent is set before activation. A child of an inactive object is therefore not active
    /// in the hierarchy, even though it is active itself.
    /// </summary>
    private static GameObject Make(string objectName, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(objectName);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>A Text; one named after the private field it fills drops the underscore: _title is Title.</summary>
    private static Text Label(string objectName, GameObject parent)
    {
        // The first letter after the underscore is capitalised, so "_scoreDistanceValue" becomes
        // "ScoreDistanceValue". Names without an underscore are kept as they are.
        if (objectName.StartsWith("_"))
            objectName = char.ToUpper(objectName[1]) + objectName.Substring(2);
        return Make(objectName, parent).AddComponent<Text>();
    }

    private static Button Click(string objectName, GameObject parent, UnityAction onClick)
    {
        var button = Make(objectName, parent).AddComponent<Button>();
        // With a null action the button has no listener, and clicking it does nothing.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    private static Toggle Toggle(string objectName, GameObject parent, ToggleGroup group, bool isOn)
    {
        var toggle = Make(objectName, parent).AddComponent<Toggle>();
        toggle.group = group;
        toggle.isOn = isOn;
        return toggle;
    }

    /// <summary>The black screen that fades in before a scene change, hidden until then.</summary>
    private static Image Fade(out Animator animator)
    {
        var fade = Make("Fade", null);
        // The Animator and Image must share an object: the stub Animator's SetBool looks for the
        // Image on its own object.
        animator = fade.AddComponent<Animator>();
        var black = fade.AddComponent<Image>();
        black.enabled = false;
        return black;
    }

    /// <summary>A blank placeholder prefab with a sprite and, when size is not 0, a box collider.</summary>
    private static GameObject Prefab(string objectName, float size, bool isTrigger)
    {
        var prefab = new GameObject(objectName);
        prefab.AddComponent<SpriteRenderer>();
        // With size 0 no collider is added, so physics never sees the object.
        if (size == 0)
            return prefab;
        var box = prefab.AddComponent<BoxCollider2D>();
        // The box is square. The trigger flag matters because Host reports an overlap only when
        // one box is a trigger. A paper meeting a car or person therefore counts, since the paper
        // is a trigger.
        box.size = new Vector2(size, size);
        box.isTrigger = isTrigger;
        return prefab;
    }

    private static GameObject Player(string objectName, GameObject paper)
    {
        // A player has no collider and starts at (0,-3).
        var player = Prefab(objectName, 0, false);
        player.transform.position = new Vector3(0f, -3f, 0f);
        Set(player.AddComponent<PlayerController>(), "_paperPrefab", paper);
        return player;
    }

    /// <summary>Sets a [SerializeField] field, as Unity does when it loads a scene.</summary>
    private static void Set(object target, string field, object value)
    {
        // Only non-public instance fields declared on the target's own type are found. A misspelt
        // name gives a null FieldInfo, so SetValue throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
