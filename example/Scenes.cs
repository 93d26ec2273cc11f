/*
 * Builds the two scenes and the popup prefabs out of plain GameObjects, so the game's scripts find
 * the objects, fields and button listeners they look up. Register hands the two scene builders to
 * SceneManager and the popup factories to Resources, keyed by prefab path. MainMenu and PlayCourt
 * lay out each hierarchy with the small helpers at the end. Ui gives every node a RectTransform,
 * Label and Button add text and click wiring, Toggle makes the on/off pairs held by
 * ItemStateController, and Hidden deactivates. Anything hidden here starts inactive, so
 * Host.Screen does not list it until a script shows it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: builds what main_menu and play_court would hold, and the dialog
/// prefabs, with each script's public fields set and each button wired to its handler.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Indexed by pack number minus one: pack 1 needs 0 stars, pack 2 needs 27 and pack 3 needs 81;
    /// each value is copied into that pack's PackItemController.starsToUnlock.
    /// </summary>
    static readonly int[] PackStarsToUnlock = { 0, 27, 81, 9999 };
    /// <summary>
    /// Same indexing: packs 1 and 2 get ItemCategory.none, and packs 3 and 4 get hard_levels and
    /// insane_levels; each value is copied into PackItemController.storeId.
    /// </summary>
    static readonly ItemCategory[] PackStoreIds = { ItemCategory.none, ItemCategory.none, ItemCategory.hard_levels, ItemCategory.insane_levels };

    public static void Register()
    {
        // A builder runs when SceneManager loads that name; Host.Launch loads main_menu right
        // after calling Register.
        SceneManager.Register("main_menu", MainMenu);
        SceneManager.Register("play_court", PlayCourt);
        // Resources.Register keys each factory by this prefix plus the prefab name and names the
        // prefab after the last part of the path, so scripts must load these exact paths.
        string path = AppSettings.kCusomUIElementPath;
        Resources.Register(path + "ThreeButtonDialogPreFab", () => Dialog("ThreeButtonDialogPreFab", 3));
        Resources.Register(path + "TwoButtonDialogPreFab", () => Dialog("TwoButtonDialogPreFab", 2));
        // Same two-button layout as TwoButtonDialogPreFab, kept under its own path and object
        // name.
        Resources.Register(path + "TwoButtonDialogPreFab_YES_NO", () => Dialog("TwoButtonDialogPreFab_YES_NO", 2));
        Resources.Register(path + "OneButtonDialogPreFab", () => Dialog("OneButtonDialogPreFab", 1));
        Resources.Register(path + "WaitingPreFab", () =>
        {
            // A popup with one fixed label and no buttons or manager.
            GameObject waiting = Popup("WaitingPreFab");
            Label("WaitingText", waiting, "Please wait...");
            return waiting;
        });
        Resources.Register(path + "RateThisAppDialogPreFab", () =>
        {
            GameObject dialog = Popup("RateThisAppDialogPreFab");
            // The manager must exist before the buttons are made, because taking a handler such as
            // manager.rateNow from a null reference throws.
            RateThisAppDialogManager manager = dialog.AddComponent<RateThisAppDialogManager>();
            Label("RateMessage", dialog, "Enjoying the game? Rate it!");
            Button("RateNowButton", dialog, manager.rateNow, "Rate now");
            Button("AskLaterButton", dialog, manager.askLater, "Later");
            // Only the refusal gets ClickNegative; the other two buttons get Button's default,
            // ClickPositive.
            Button("NeverRateButton", dialog, manager.neverRate, "Never", typeof(ClickNegative));
            return dialog;
        });
        Resources.Register(path + "ShowAdsDialogPreFab", () =>
        {
            GameObject dialog = Popup("ShowAdsDialogPreFab");
            ShowAdDialogManager manager = dialog.AddComponent<ShowAdDialogManager>();
            Label("AdsMessage", dialog, "Ads keep the game free. Watch them, or remove them?");
            Button("ShowAdsButton", dialog, manager.OnShowAds, "Show ads");
            Button("NoAdsButton", dialog, manager.OnHideAds, "Remove ads");
            return dialog;
        });
    }

    static void MainMenu()
    {
        // Each manager gets its own root object, named after its type.
        foreach (Type manager in new[] { typeof(GameStateManager), typeof(LevelManager), typeof(GCStoreManager), typeof(AdvertisementManager), typeof(StoreConfig) })
        {
            new GameObject(manager.Name, manager);
        }
        // PlayCourt builds one of these too, so each scene holds one object with this name.
        new GameObject("gameScript", typeof(gameScript));
        // The canvas is a root object, and the menu's UI hangs below it. PlayCourt sets sceneName
        // to play_court in the same way.
        GameObject canvas = Ui("Canvas", null, typeof(UIElementController), typeof(GCSceneManager));
        canvas.GetComponent<GCSceneManager>().sceneName = "main_menu";

        GameObject menu = Ui("MainMenu", canvas);
        MainMenuController main = menu.AddComponent<MainMenuController>();
        Text starsLabel = Label("StarsLabel", menu, "Stars");
        starsLabel.fontSize = 40;
        main.totalStarsTxt = Label("TotalStars", menu);
        // Its FontAdjustmentPerReference takes StarsLabel as reference; StarsLabel is the only
        // label given a font size here.
        Label("ShinyThingsLabel", menu, "Shiny things").gameObject.AddComponent<FontAdjustmentPerReference>().reference = starsLabel;
        main.totalCurrencyTxt = Label("TotalShinyThings", menu);
        Button("PlayButton", menu, main.OnPlayGame, "Play");
        Button("SettingsButton", menu, main.openSettings, "Settings");
        // The fresh GUISkin's label style starts with font size 0.
        Ui("Loading", menu, typeof(loading_txt)).GetComponent<loading_txt>().newSkin = new GUISkin();

        // The name prompt and its OK button sit inside the menu, so they show whenever the menu
        // does unless a script deactivates them.
        main.nameMenu = Ui("NameMenu", menu);
        main.playerName = Ui("PlayerName", main.nameMenu, typeof(InputField)).GetComponent<InputField>();
        Button("NameOkButton", main.nameMenu, main.OnNameSelect, "OK");

        main.options = Ui("Options", menu, typeof(Animator));
        main.box = Ui("Box", main.options);
        // The sound buttons hang on the menu, not on Options with the other settings. Both call
        // the same toggle, and Row gives each a height of 100.
        main.soundOn = Row(Button("SoundOnButton", menu, main.toggleMasterAudio, "Sound on"), 100);
        main.soundOff = Row(Button("SoundOffButton", menu, main.toggleMasterAudio, "Sound off"), 100);
        // Made with no handler: the listener belongs to a PurchaseHandler that is added to this
        // very button, so it can be wired only after Button returns.
        main.removeAds = Row(Button("RemoveAdsButton", main.options, null, "Remove ads"), 100);
        PurchaseHandler removeAds = main.removeAds.AddComponent<PurchaseHandler>();
        removeAds.isRemoveAdsButton = true;
        main.removeAds.GetComponent<Button>().onClick.AddListener(removeAds.OnRemoveAds);
        main.restorePurchases = Row(Button("RestoreButton", main.options, main.OnRestorePurchases, "Restore purchases"), 100);
        main.resetAll = Button("ResetButton", main.options, main.OnResetPlayerPrefs, "Reset progress", typeof(ClickNegative));
        Button("CloseSettingsButton", main.options, main.closeSettings, "Close", typeof(ClickNegative));

        GameObject shop = Ui("ShinyShop", menu);
        PurchaseHandler store = shop.AddComponent<PurchaseHandler>();
        Button("ShopButton", shop, store.OnShowShinyOptions, "Get shiny things");
        store.shinyOptions = Ui("ShinyOptions", shop, typeof(Animator));
        // The shop options start inactive; only ShopButton, which sits outside them, is shown at
        // first.
        store.shinyOptions.SetActive(false);
        store.shinyDescription1 = Label("PileDescription", store.shinyOptions);
        // Each price button starts with an empty label, which Host.Screen skips.
        // GetComponentInChild hands that label to PurchaseHandler.
        store.shinyPrice1 = Button("PileButton", store.shinyOptions, store.OnPileOfDiamonds, "").GetComponentInChild();
        store.shinyDescription2 = Label("BagDescription", store.shinyOptions);
        store.shinyPrice2 = Button("BagButton", store.shinyOptions, store.OnBagOfDiamonds, "").GetComponentInChild();
        store.shinyDescription3 = Label("ChestDescription", store.shinyOptions);
        store.shinyPrice3 = Button("ChestButton", store.shinyOptions, store.OnChestOfDiamonds, "").GetComponentInChild();
        Button("FreeShinyButton", store.shinyOptions, store.OnGiveMeSomeFreeDiamonds, "Watch a video for free shiny things");
        Button("CloseShopButton", store.shinyOptions, store.OnCloseShinyOptions, "Close", typeof(ClickNegative));

        GameObject scroller = Ui("PackScroller", menu, typeof(ScrollRect));
        ((RectTransform)scroller.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
        GameObject content = Ui("PackContent", scroller);
        scroller.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
        // The pack items made in the loop below are added to this same object.
        content.AddComponent<PackMenuController>().packs = content;
        ScrollRectSnap snap = scroller.AddComponent<ScrollRectSnap>();
        // Four items, matching the dots array, the pack loop and the two pack arrays; changing the
        // pack count means changing all of them.
        snap.NumberOfItems = 4;
        snap.ScrollableItemsContainer = content.transform;
        snap.dots = new GameObject[4];
        snap.leftArrow = Button("LeftArrow", scroller, snap.GoLeft, "<");
        // The left arrow is hidden at first; the right arrow stays shown.
        snap.leftArrow.SetActive(false);
        snap.rightArrow = Button("RightArrow", scroller, snap.GoRight, ">");

        // For each pack this builds its page dot, its level submenu under the canvas and its item
        // in the scroller.
        for (int pack = 1; pack <= 4; pack++)
        {
            // Only the first dot starts on.
            snap.dots[pack - 1] = Toggle("Dot" + pack, scroller, pack == 1);
            // Submenus hang on the canvas beside the main menu, not inside it, so deactivating the
            // menu leaves them as they are.
            GameObject submenu = Ui("Pack" + pack + "Menu", canvas);
            PackController packController = submenu.AddComponent<PackController>();
            packController.packNumber = pack;
            packController.mainMenu = menu;
            Button("Pack" + pack + "Back", submenu, packController.backButton, "Back", typeof(ClickNegative));
            // Eighteen levels a pack, numbered on from the pack before: pack 1 holds 1 to 18, pack
            // 2 holds 19 to 36 and pack 4 holds 55 to 72.
            for (int number = pack * 18 - 17; number <= pack * 18; number++)
            {
                // Level buttons are built directly, not through Button, so they have no Label
                // child; their first child is the level text made below.
                GameObject level = Ui("Level" + number, submenu, typeof(Button), typeof(ClickPositive));
                LevelItemController item = level.AddComponent<LevelItemController>();
                level.GetComponent<Button>().onClick.AddListener(item.onClick);
                item.levelNumber = number;
                item.levelText = Label("Level" + number + "Text", level);
                item.lockIcon = Hidden(Label("Level" + number + "Lock", level, "locked").gameObject);
                item.stars = new GameObject[3];
                for (int star = 0; star < 3; star++) item.stars[star] = Toggle("Level" + number + "Star" + (star + 1), level, false);
            }
            // Deactivated only after its children are built. The children keep their own active
            // flags, so the stars' on and off objects return as set when the submenu is activated.
            submenu.SetActive(false);

            GameObject packItem = Ui("Pack" + pack, content, typeof(Button), typeof(ClickPositive));
            PackItemController packItemController = packItem.AddComponent<PackItemController>();
            packItem.GetComponent<Button>().onClick.AddListener(packItemController.onClick);
            Label("Pack" + pack + "Title", packItem, "Pack " + pack);
            packItemController.toMenu = submenu;
            packItemController.fromMenu = menu;
            // Both arrays are read at pack - 1: pack 3 gets 81 stars and ItemCategory.hard_levels.
            packItemController.starsToUnlock = PackStarsToUnlock[pack - 1];
            packItemController.storeId = PackStoreIds[pack - 1];
            packItemController.lockIcon = Hidden(Label("Pack" + pack + "Lock", packItem, "locked").gameObject);
            // Hidden returns the GameObject, so the Text is fetched back from it.
            packItemController.lockText = Hidden(Label("Pack" + pack + "LockText", packItem).gameObject).GetComponent<Text>();
            // The unlock button runs the same onClick as the pack item itself.
            packItemController.unlockButton = Hidden(Button("Pack" + pack + "Unlock", packItem, packItemController.onClick, ""));
            packItemController.unlockButtonText = packItemController.unlockButton.GetComponentInChild();
            packItemController.starsEarnedContainer = Hidden(Ui("Pack" + pack + "Stars", packItem));
            // Both the text and its container start inactive, so the text shows only once both are
            // activated.
            packItemController.starsEarnedText = Hidden(Label("Pack" + pack + "StarsText", packItemController.starsEarnedContainer).gameObject).GetComponent<Text>();
        }
    }

    static void PlayCourt()
    {
        // A new gameScript object, as in MainMenu; the menu's manager objects are not built here.
        new GameObject("gameScript", typeof(gameScript));
        // Here the canvas also carries GamePlayController, and the HUD, end panel, background and
        // tutorial fields below are set on it.
        GameObject canvas = Ui("Canvas", null, typeof(UIElementController), typeof(GCSceneManager), typeof(GamePlayController));
        canvas.GetComponent<GCSceneManager>().sceneName = "play_court";
        GamePlayController play = canvas.GetComponent<GamePlayController>();

        play.hud = Ui("HUD", canvas);
        showScore score = play.hud.AddComponent<showScore>();
        score.ballTxt = Label("Shots", play.hud);
        score.scoreTxt = Label("Score", play.hud);
        score.highScoreTxt = Label("Best", play.hud);
        score.cleanScoreTxt = Label("Clean", play.hud);
        score.basketsTxt = Label("Baskets", play.hud);
        // Only the baskets label gets an Animator.
        score.basketsTxt.gameObject.AddComponent<Animator>();
        score.achievementMsg = Label("Achievement", play.hud);
        // The timer starts hidden, with its text inside it.
        score.timer = Hidden(Ui("Timer", play.hud));
        score.timerText = Label("TimerText", score.timer);
        Button("PauseButton", canvas, play.OnPause, "Pause");

        play.endGame = Ui("EndGame", canvas);
        EndGameController end = play.endGame.AddComponent<EndGameController>();
        end.levelStatus = Label("LevelStatus", play.endGame);
        end.levelMessage = Label("LevelMessage", play.endGame);
        end.score = Label("EndScore", play.endGame);
        end.highScore = Label("EndBest", play.endGame);
        end.totalCurrencyTxt = Label("EndShinyThings", play.endGame);
        end.stars = new GameObject[3];
        for (int star = 0; star < 3; star++)
        {
            end.stars[star] = Toggle("EndStar" + (star + 1), play.endGame, false);
            // Marks these stars as level-end stars; the level buttons' stars in MainMenu keep the
            // field as it is.
            end.stars[star].GetComponent<ItemStateController>().isLevelEnd = true;
            end.stars[star].AddComponent<LevelEndStarScript>();
        }
        end.playButton = Button("NextButton", play.endGame, end.OnNext, "Next");
        end.replayButton = Button("ReplayButton", play.endGame, end.OnReplay, "Replay");
        Button("HomeButton", play.endGame, end.OnHome, "Home");
        Button("SkipButton", play.endGame, end.OnSkipLevel, "Skip");
        // The end panel starts inactive, after its children are built.
        play.endGame.SetActive(false);

        play.backgrounds = new GameObject[3];
        // Array order: index 0 is hard, 1 is medium and 2 is easy.
        string[] backgrounds = { "BackgroundHard", "BackgroundMedium", "BackgroundEasy" };
        for (int i = 0; i < 3; i++)
        {
            // The name is declared inside the loop, so each factory keeps its own value. A lambda
            // that read backgrounds[i] would share i, which ends at 3.
            string name = backgrounds[i];
            play.backgrounds[i] = GameObject.Prefab(name, () =>
            {
                GameObject background = new GameObject(name, typeof(SpriteRenderer), typeof(BGLoader));
                // All three backgrounds read the same Art/background.png beside the program;
                // File.ReadAllBytes throws if that file is missing when the factory runs.
                background.GetComponent<BGLoader>().imageAsset = new TextAsset(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Art", "background.png")));
                return background;
            });
        }

        // The hand and the text live under the hidden tutorial parent, so they show only once it
        // is activated.
        play.tutorialParent = Hidden(Ui("Tutorial", canvas));
        play.tutorialHand = Ui("TutorialHand", play.tutorialParent);
        play.tutorialText = Label("TutorialText", play.tutorialParent, "Touch the screen and let go to shoot");
        play.tutorialTiny = Hidden(Ui("TutorialTiny", canvas, typeof(Animator)));
        Ui("GetALifePointer", canvas, typeof(GetALifePointerScript));
    }

    static GameObject Dialog(string name, int buttons)
    {
        // Every dialog is a root popup with a DialogManager and a message label; buttons is
        // expected to be 1 to 3.
        GameObject dialog = Popup(name);
        DialogManager manager = dialog.AddComponent<DialogManager>();
        manager.messageText = Label("Message", dialog);
        manager.firstBtnText = Button("FirstButton", dialog, manager.firstButtonClicked, "").GetComponentInChild();
        // With buttons set to 2, the first and second buttons are made and thirdBtnText stays
        // unset; with 1, only firstBtnText is set.
        if (buttons > 1) manager.secondBtnText = Button("SecondButton", dialog, manager.secondButtonClicked, "").GetComponentInChild();
        if (buttons > 2) manager.thirdBtnText = Button("ThirdButton", dialog, manager.thirdButtonClicked, "").GetComponentInChild();
        return dialog;
    }

    static GameObject Popup(string name)
    {
        // No parent: popups are root objects, apart from the scene's canvas.
        return Ui(name, null, typeof(CanvasGroup), typeof(Animator));
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        // RectTransform always comes first, so every UI object has one for Host.OffScreen to read.
        // A call with two types makes a three-entry array.
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        GameObject ui = new GameObject(name, all);
        // Without a parent, the object stays at the root of the scene.
        if (parent != null) ui.transform.SetParent(parent.transform);
        return ui;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        // The default empty text keeps a label out of Host.Screen until something writes to it.
        label.text = text;
        return label;
    }

    /// <summary>A button whose click calls the handler, with ClickPositive (or the given click sound) and a label.</summary>
    static GameObject Button(string name, GameObject parent, UnityAction handler, string label, Type clickSound = null)
    {
        GameObject button = Ui(name, parent, typeof(Button), clickSound ?? typeof(ClickPositive));
        // A null handler leaves the click unwired, so the caller can add a listener later.
        if (handler != null) button.GetComponent<Button>().onClick.AddListener(handler);
        // This label is the button's only child, which GetComponentInChild relies on.
        Label(name + "Label", button, label);
        return button;
    }

    static Text GetComponentInChild(this GameObject button)
    {
        // Takes child 0, so it suits only objects built by Button, whose label is their first and
        // only child.
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>An ItemStateController with its on and off objects, one of them shown.</summary>
    static GameObject Toggle(string name, GameObject parent, bool on)
    {
        GameObject toggle = Ui(name, parent, typeof(ItemStateController));
        ItemStateController state = toggle.GetComponent<ItemStateController>();
        // The on object is a "*" label and the off object has no text, so Host.Screen shows a
        // toggle as "*" only while it is on.
        state.on = Label(name + "On", toggle, "*").gameObject;
        state.off = Ui(name + "Off", toggle);
        // Exactly one of the two objects is active, as chosen by on.
        state.on.SetActive(on);
        state.off.SetActive(!on);
        return toggle;
    }

    static GameObject Row(GameObject row, float height)
    {
        ((RectTransform)row.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        return row;
    }

    static GameObject Hidden(GameObject hidden)
    {
        // Returns the same object, so a creation call can be wrapped and its result still
        // assigned.
        hidden.SetActive(false);
        return hidden;
    }
}
