// Scene MenuScene: the main menu: the title canvas (main title, the game-mode and vault title with its subtitle, the fade
// panel), the start / game-mode / vault button canvases, the overlay (best score, soul points, back,
// settings, social and share buttons), the settings panel with its toggles, the leave, market and credits
// popups, the promotion, rating, sound test and stories popups, the loading canvas, the back system,
// the data, language, unlock, sound, store and sign-in managers, the camera (shake), the title flash
// and the event system.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public static partial class Scenes
{
    /// <summary>
    /// Builds the main menu from code: each canvas and control is created with Kit, handed to the
    /// fields of UIManagerScript, LocalizationMainMenu, MainMenuNavigation and the popup scripts,
    /// and wired to listeners. Most listeners pair a UI call with a push or pop on one
    /// MainMenuBackSys.
    /// </summary>
    static void buildMenuScene()
    {
        // Managers first: LocalizationMainMenu and PromotionManager read DataManager and
        // LocalizationManager when they wake.
        GameObject managers = Kit.obj("GameManager", typeof(DataManager), typeof(LocalizationManager), typeof(AchievementManager), typeof(Unlockables), typeof(DailyTimer), typeof(MainMenuBackSys), typeof(GameCenter), typeof(Purchaser));
        // Every listener below captures this one back system, so opening buttons push onto the
        // same stack that close buttons and the on-screen back button pop from.
        MainMenuBackSys backSys = managers.GetComponent<MainMenuBackSys>();
        Kit.add<SoundEffects>("SoundEffects");
        MusicManager musicMngr = Kit.add<MusicManager>("MusicManager");
        // The menu track loops. This AudioSource and GuiSound are also handed to UIManagerScript
        // further down, so the music manager and the UI play through the same two sources.
        musicMngr.currentLevelMusic = Kit.add<AudioSource>("MenuMusic", musicMngr.gameObject);
        musicMngr.currentLevelMusic.loop = true;
        musicMngr.guiSound = Kit.add<AudioSource>("GuiSound", musicMngr.gameObject);
        musicMngr.guiSoundItem = Kit.add<AudioSource>("GuiSoundItem", musicMngr.gameObject);

        Camera cam = Kit.add<Camera>("Main Camera");
        // CameraShake sits on the main camera itself, so a shake moves the whole rendered view.
        cam.gameObject.AddComponent<CameraShake>();
        Kit.add<EventSystem>("EventSystem");
        Kit.obj("LevelUpBackground", typeof(SpriteRenderer), typeof(LevelUpBackground));
        // The scanlines object is shared: UIManagerScript and the settings panel both receive this
        // same GameObject.
        GameObject scanlines = Kit.obj("Scanlines", typeof(Image));

        // Stories popup, before the UI manager: coming back from a story, UIManagerScript.Start
        // opens the popup that StoriesMenu.Start first closes.
        Canvas storiesCanvas = Kit.add<Canvas>("StoriesCanvas");
        StoriesMenu stories = storiesCanvas.gameObject.AddComponent<StoriesMenu>();
        stories.popupCanvas = storiesCanvas;
        stories.titleText = Kit.add<Text>("StoriesTitle", storiesCanvas.gameObject);
        stories.currStorySelText = Kit.add<Text>("StorySelected", storiesCanvas.gameObject);
        stories.panelParent = Kit.add<Image>("StoriesPanel", storiesCanvas.gameObject);
        // The order of these seven ids sets both the button positions and the story numbers passed
        // to setSelectedStory, from MainStory as 1 to WitchStory as 7.
        string[] storyIds = { "MainStory", "ArcherStory", "WizardStory", "KinaStory", "FairyStory", "SellerStory", "WitchStory" };
        for (int i = 0; i < storyIds.Length; i++)
        {
            // A C# for loop shares one variable across iterations, so the lambda captures this
            // per-iteration copy; capturing i directly would make every button pass 7, the loop's
            // final value.
            int number = i + 1;
            GameObject storyObj = Kit.obj(storyIds[i], stories.panelParent.gameObject, typeof(Image), typeof(Button), typeof(StoryButton));
            // Buttons are spaced 100 units apart from -300: i = 0 gives -300, i = 3 gives 0
            // (centred) and i = 6 gives 300.
            storyObj.transform.localPosition = new Vector3(-300 + 100 * i, 0, 0);
            storyObj.GetComponent<StoryButton>().identifier = storyIds[i];
            storyObj.GetComponent<Button>().onClick.AddListener(() => stories.setSelectedStory(number));
        }
        // Child 0 of the panel is the first button created in the loop, the MainStory one.
        stories.initButton = stories.panelParent.transform.GetChild(0).GetComponent<Button>();
        stories.cursor = Kit.add<Image>("Cursor", storiesCanvas.gameObject);
        Button readBtn = Kit.add<Button>("ReadBtn", storiesCanvas.gameObject);
        stories.readBttnTx = Kit.add<Text>("ReadLabel", readBtn.gameObject);
        readBtn.onClick.AddListener(() => stories.showStorySelected());
        Button storiesExitBtn = Kit.add<Button>("StoriesExitBtn", storiesCanvas.gameObject);
        stories.exitBttnTx = Kit.add<Text>("StoriesExitLabel", storiesExitBtn.gameObject);
        storiesExitBtn.onClick.AddListener(() => stories.hideStoriesPopup());
        // Pops the STORIES entry that the vault's stories button pushes, keeping the back stack
        // matched with the open popup.
        storiesExitBtn.onClick.AddListener(() => backSys.popMenu());

        // The four menu components share one GameObject, so each is fetched from it with
        // GetComponent.
        GameObject uiObj = Kit.obj("UIManager", typeof(UIManagerScript), typeof(LocalizationMainMenu), typeof(BestScoreMainMenu), typeof(MainMenuNavigation));
        UIManagerScript ui = uiObj.GetComponent<UIManagerScript>();
        LocalizationMainMenu loc = uiObj.GetComponent<LocalizationMainMenu>();
        BestScoreMainMenu best = uiObj.GetComponent<BestScoreMainMenu>();
        MainMenuNavigation nav = uiObj.GetComponent<MainMenuNavigation>();
        // One LocalizationMainMenu instance serves both the main UI and the stories popup.
        ui.localization = loc;
        stories.localization = loc;
        ui.scanlines = scanlines;
        ui.music = musicMngr.currentLevelMusic;
        ui.guiSound = musicMngr.guiSound;

        // Title: hidden until the entrance shows it (2.5 s) or showTitleNormal does at once.
        Canvas title = Kit.add<Canvas>("TitleCanvas");
        ui.mainTitle = (RectTransform)Kit.obj("MainTitle", title.gameObject, typeof(RectTransform), typeof(Image)).transform;
        // A white tint at alpha 0 hides the title image while it still has a size and place.
        ui.mainTitle.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        // One sub-menu title for the game modes and the vault, its subtitle on it: ShowStartButtons hides both.
        ui.gameModeTitle = Kit.add<Image>("SubMenuTitle", title.gameObject);
        // Both fields point at the same Image, so showing or hiding either title changes the
        // other.
        ui.vaultTitle = ui.gameModeTitle;
        loc.subTitle = Kit.add<Text>("SubTitle", ui.gameModeTitle.gameObject);
        ui.mainPanelFade = Kit.obj("MainPanelFade", title.gameObject, typeof(Image));

        // Start buttons: the panel slides from below the screen to its place in the entrance.
        Canvas start = Kit.add<Canvas>("StartButtons");
        ui.StartButtons = start;
        ui.starButtonsPanel = (RectTransform)Kit.obj("StartButtonsPanel", start.gameObject, typeof(RectTransform)).transform;
        // The panel starts at y = -600 and its target marker sits at y = -150, so the entrance
        // slides it 450 units up.
        ui.starButtonsPanel.localPosition = new Vector3(0, -600, 0);
        ui.starButtonsPos = (RectTransform)Kit.obj("StartButtonsPos", start.gameObject, typeof(RectTransform)).transform;
        ui.starButtonsPos.localPosition = new Vector3(0, -150, 0);
        nav.startBtn = Kit.add<Button>("StartBtn", ui.starButtonsPanel.gameObject);
        // Listeners run in the order they are added: the mode buttons appear first, then GAME_MODE
        // is pushed.
        nav.startBtn.onClick.AddListener(() => ui.ShowChooseButtons());
        nav.startBtn.onClick.AddListener(() => backSys.addMenu(MainMenuBackSys.GAME_MODE));
        Button vaultBtn = Kit.add<Button>("VaultBtn", ui.starButtonsPanel.gameObject);
        vaultBtn.onClick.AddListener(() => ui.ShowVaultButtons());
        vaultBtn.onClick.AddListener(() => backSys.addMenu(MainMenuBackSys.VAULT));
        Button marketBtn = Kit.add<Button>("MarketBtn", ui.starButtonsPanel.gameObject);
        marketBtn.onClick.AddListener(() => ui.ShowMarket());
        // MenuNavigation on the start canvas is given the start button as its default selection.
        start.gameObject.AddComponent<MenuNavigation>().defaultButton = nav.startBtn.gameObject;

        // Game modes.
        Canvas modes = Kit.add<Canvas>("ChooseModeButtons");
        ui.ChooseModeButtons = modes;
        nav.storyBtn = Kit.add<Button>("StoryBtn", modes.gameObject);
        loc.storyBttn = Kit.add<Text>("StoryLabel", nav.storyBtn.gameObject);
        // Modes are picked by number: story 1, arcade 2, boss rush 3 and daily 4.
        nav.storyBtn.onClick.AddListener(() => ui.StartGame(1));
        Button arcadeBtn = Kit.add<Button>("ArcadeBtn", modes.gameObject);
        loc.arcadeBttn = Kit.add<Text>("ArcadeLabel", arcadeBtn.gameObject);
        arcadeBtn.onClick.AddListener(() => ui.StartGame(2));
        GameObject bossRushBtn = Kit.obj("BossRushBtn", modes.gameObject, typeof(Image), typeof(Button), typeof(LockedItem));
        // The promotion popup is handed this same LockedItem, so it acts on the boss rush button.
        bossRushBtn.GetComponent<LockedItem>().identifier = "BossRushMode";
        loc.bossRushBttn = Kit.add<Text>("BossRushLabel", bossRushBtn);
        bossRushBtn.GetComponent<Button>().onClick.AddListener(() => ui.StartGame(3));
        ui.dailyButton = Kit.add<Button>("DailyBtn", modes.gameObject);
        ui.buttonText = Kit.add<Text>("DailyLabel", ui.dailyButton.gameObject);
        // DailyButtonTimer writes to the same Text that UIManagerScript holds as buttonText.
        ui.dailyButton.gameObject.AddComponent<DailyButtonTimer>().buttonText = ui.buttonText;
        ui.dailyButton.onClick.AddListener(() => ui.StartGame(4));
        Button modeBackBtn = Kit.add<Button>("ModeBackBtn", modes.gameObject);
        // Back from the modes shows the start buttons again and pops the GAME_MODE entry pushed by
        // the start button.
        modeBackBtn.onClick.AddListener(() => ui.ShowStartButtons());
        modeBackBtn.onClick.AddListener(() => backSys.popMenu());

        // Vault.
        Canvas vault = Kit.add<Canvas>("VaultButtons");
        ui.VaultButtons = vault;
        Button storiesBtn = Kit.add<Button>("StoriesBtn", vault.gameObject);
        storiesBtn.onClick.AddListener(() => stories.showStoriesPopup());
        storiesBtn.onClick.AddListener(() => backSys.addMenu(MainMenuBackSys.STORIES));
        Button creditsBtn = Kit.add<Button>("CreditsBtn", vault.gameObject);
        creditsBtn.onClick.AddListener(() => ui.ToggleCredits());
        Button moreGamesBtn = Kit.add<Button>("MoreGamesBtn", vault.gameObject);
        moreGamesBtn.onClick.AddListener(() => ui.openMoreGames());
        Button vaultBackBtn = Kit.add<Button>("VaultBackBtn", vault.gameObject);
        vaultBackBtn.onClick.AddListener(() => ui.ShowStartButtons());
        // Pops the VAULT entry pushed by the vault button.
        vaultBackBtn.onClick.AddListener(() => backSys.popMenu());

        // Sound test screen, opened from the vault.
        Canvas soundTestCanvas = Kit.add<Canvas>("SoundTestCanvas");
        SoundTest soundTest = soundTestCanvas.gameObject.AddComponent<SoundTest>();
        soundTest.sndTestCanvas = soundTestCanvas;
        Button soundTestBtn = Kit.add<Button>("SoundTestBtn", vault.gameObject);
        // The sound test opens by enabling its canvas directly; its back button closes it through
        // hideSndTestCanvas and pops SOUND_TEST.
        soundTestBtn.onClick.AddListener(() => soundTest.sndTestCanvas.enabled = true);
        soundTestBtn.onClick.AddListener(() => backSys.addMenu(MainMenuBackSys.SOUND_TEST));
        Button soundTestBackBtn = Kit.add<Button>("SoundTestBackBtn", soundTestCanvas.gameObject);
        soundTestBackBtn.onClick.AddListener(() => soundTest.hideSndTestCanvas());
        soundTestBackBtn.onClick.AddListener(() => backSys.popMenu());

        // Overlay: faded in after the title in the entrance; at full alpha otherwise.
        Canvas overlay = Kit.add<Canvas>("Overlay");
        ui.fadeCanvasGroup = overlay.gameObject.AddComponent<CanvasGroup>();
        // The overlay begins fully transparent; its CanvasGroup alpha is what the UI manager
        // controls.
        ui.fadeCanvasGroup.alpha = 0;
        ui.bestScoreLabel = Kit.add<Text>("BestScoreTitle", overlay.gameObject);
        ui.bestScoreNumbers = Kit.add<Text>("BestScore", overlay.gameObject);
        // Both BestScoreMainMenu and UIManagerScript hold the BestScore number text, not the
        // BestScoreTitle label.
        best.bestScoreLabel = ui.bestScoreNumbers;
        best.spLabel = Kit.add<Text>("SoulPoints", overlay.gameObject);
        ui.bribeRioLabel = Kit.add<Text>("BribeRioLabel", overlay.gameObject);
        nav.backBtn = Kit.add<Button>("BackBtn", overlay.gameObject);
        ui.backButon = nav.backBtn.gameObject;
        // The on-screen back button goes through the back system, the same path as the stack
        // entries pushed in this scene.
        nav.backBtn.onClick.AddListener(() => backSys.onBackPressed());
        nav.settingsBtn = Kit.obj("SettingsBtn", overlay.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        // Navigation keeps the Button, while UIManagerScript keeps the Image of the same object;
        // the Twitter and Facebook buttons below follow the same split.
        ui.settingsButon = nav.settingsBtn.GetComponent<Image>();
        nav.settingsBtn.onClick.AddListener(() => ui.ShowSettings());
        nav.settingsBtn.onClick.AddListener(() => backSys.addMenu(MainMenuBackSys.SETTINGS));
        nav.twitterBtn = Kit.obj("TwitterBtn", overlay.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        ui.twitterButon = nav.twitterBtn.GetComponent<Image>();
        nav.twitterBtn.onClick.AddListener(() => ui.openTwitter());
        nav.facebookBtn = Kit.obj("FacebookBtn", overlay.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        ui.facebookButon = nav.facebookBtn.GetComponent<Image>();
        nav.facebookBtn.onClick.AddListener(() => ui.openFacebook());
        nav.googleLogBtn = Kit.add<Button>("GoogleLogBtn", overlay.gameObject);
        // GameCenter is reached through its static Instance, the component added to GameManager
        // above.
        nav.googleLogBtn.onClick.AddListener(() => GameCenter.Instance.showLoginPopup());
        // Share button: its iMessageShare picks contacts and composes the text message (iOS).
        iMessageShare share = Kit.obj("ShareBtn", overlay.gameObject, typeof(Button), typeof(iMessageShare)).GetComponent<iMessageShare>();
        share.GetComponent<Button>().onClick.AddListener(() => share.showContactsPicker());

        // Settings panel: each toggle tells its SettingsWarcher handler, which saves the choice and
        // labels it On/Off. The scene's toggles start on with an "On" label.
        Canvas settingsCanvas = Kit.add<Canvas>("SettingsCanvas");
        ui.SettingsCanvas = settingsCanvas;
        // settingsPanel creates the settings rows inside this canvas and returns its
        // SettingsWarcher with every toggle and label field set.
        SettingsWarcher settings = settingsPanel(settingsCanvas);
        settings.scanlinesObj = scanlines;
        settings.sfxT.gameObject.AddComponent<SFXToggle>().SfxButton = settings.sfxT;
        // The tutorial toggle now has two listeners: the SettingsWarcher handler added in
        // settingRow and this call into UIManagerScript.
        settings.tutorialT.onValueChanged.AddListener(v => ui.activateTutorial());
        ui.musicT = settings.musicT;
        ui.tutoToggle = settings.tutorialT;
        Button settingsBackBtn = Kit.add<Button>("SettingsBackBtn", settings.panel.gameObject);
        settingsBackBtn.onClick.AddListener(() => ui.CloseSettings());
        // Pops the SETTINGS entry pushed by the settings button.
        settingsBackBtn.onClick.AddListener(() => backSys.popMenu());

        // Leave dialog (back on the title opens it).
        Canvas leave = Kit.add<Canvas>("LeaveMenu");
        ui.LeaveMenu = leave;
        loc.leaveTitle = Kit.add<Text>("LeaveTitle", leave.gameObject);
        Button leaveYesBtn = Kit.add<Button>("LeaveYesBtn", leave.gameObject);
        loc.leaveYes = Kit.add<Text>("LeaveYes", leaveYesBtn.gameObject);
        // The AskToLeave argument carries the answer: 1 for yes, 0 for no.
        leaveYesBtn.onClick.AddListener(() => ui.AskToLeave(1));
        Button leaveNoBtn = Kit.add<Button>("LeaveNoBtn", leave.gameObject);
        loc.leaveNo = Kit.add<Text>("LeaveNo", leaveNoBtn.gameObject);
        leaveNoBtn.onClick.AddListener(() => ui.AskToLeave(0));
        leaveNoBtn.onClick.AddListener(() => backSys.popMenu());

        // Market and credits popups.
        Canvas market = Kit.add<Canvas>("MarketMenu");
        // The market popup starts hidden; its close button hides it again by disabling the canvas
        // directly.
        market.enabled = false;
        ui.MarketMenu = market;
        Button marketGoBtn = Kit.add<Button>("MarketGoBtn", market.gameObject);
        marketGoBtn.onClick.AddListener(() => ui.loadMarket());
        Button marketCloseBtn = Kit.add<Button>("MarketCloseBtn", market.gameObject);
        marketCloseBtn.onClick.AddListener(() => market.enabled = false);
        Canvas credits = Kit.add<Canvas>("CreditsMenu");
        ui.CreditsMenu = credits;
        Button creditsGoBtn = Kit.add<Button>("CreditsGoBtn", credits.gameObject);
        creditsGoBtn.onClick.AddListener(() => ui.loadCredits());
        Button creditsCloseBtn = Kit.add<Button>("CreditsCloseBtn", credits.gameObject);
        creditsCloseBtn.onClick.AddListener(() => ui.ToggleCredits());

        // First-buyer promotion (its Awake hides the canvas); set B is the layout it shows.
        Canvas promoCanvas = Kit.add<Canvas>("PromotionCanvas");
        PromotionManager promo = promoCanvas.gameObject.AddComponent<PromotionManager>();
        promo.canvas = promoCanvas;
        // Both layouts offer the same 1500 soul points; spAmount goes with set A and spAmount2
        // with set B.
        promo.spAmount = 1500;
        promo.spAmount2 = 1500;
        promo.bossRushModeButton = bossRushBtn.GetComponent<LockedItem>();
        promo.titleLabel = Kit.add<Text>("PromoTitle", promoCanvas.gameObject);
        promo.subtitleLabel = Kit.add<Text>("PromoSubtitle", promoCanvas.gameObject);
        promo.arcadeLabel = Kit.add<Text>("PromoBossRush", promoCanvas.gameObject);
        promo.wizardLabel = Kit.add<Text>("PromoKnight", promoCanvas.gameObject);
        promo.iapLabel = Kit.add<Text>("PromoPrice", promoCanvas.gameObject);
        GameObject setA = Kit.obj("SetA", promoCanvas.gameObject);
        promo.spLabel = Kit.add<Text>("PromoSP", setA);
        GameObject setB = Kit.obj("SetB", promoCanvas.gameObject);
        promo.spLabel2 = Kit.add<Text>("PromoSP2", setB);
        // Each set is a one-element list holding the group object that contains its soul point
        // label.
        promo.setA = new List<GameObject> { setA };
        promo.setB = new List<GameObject> { setB };
        Button promoBuyBtn = Kit.add<Button>("PromoBuyBtn", promoCanvas.gameObject);
        promo.buyLabel = Kit.add<Text>("PromoBuy", promoBuyBtn.gameObject);
        promoBuyBtn.onClick.AddListener(() => promo.buy());
        Button promoExitBtn = Kit.add<Button>("PromoExitBtn", promoCanvas.gameObject);
        promo.exitLabel = Kit.add<Text>("PromoExit", promoExitBtn.gameObject);
        promoExitBtn.onClick.AddListener(() => promo.exit());
        // Closing the promotion pops its back stack entry after exit runs.
        promoExitBtn.onClick.AddListener(() => backSys.popMenu());

        // Rating prompt.
        Canvas rateCanvas = Kit.add<Canvas>("RateCanvas");
        RateThisGame rate = rateCanvas.gameObject.AddComponent<RateThisGame>();
        rate.rateCanvas = rateCanvas;
        Button rateLaterBtn = Kit.add<Button>("RateLaterBtn", rateCanvas.gameObject);
        rateLaterBtn.onClick.AddListener(() => rate.rateGameLater());
        // Rating later dismisses the prompt and pops its back stack entry.
        rateLaterBtn.onClick.AddListener(() => backSys.popMenu());

        // Loading screen shown while the next scene loads.
        GameObject loading = Kit.obj("LoadingCanvas", typeof(Canvas), typeof(Loading));
        loc.loadingLabel = Kit.add<Text>("LoadingLabel", loading);
        // The loading object is switched off as a whole GameObject here, not just its canvas.
        loading.SetActive(false);
        ui.loadingCanvas = loading;
        // LoadingCoronya is a separate image, created outside the loading canvas and switched off
        // on its own.
        ui.loadingCoronya = Kit.obj("LoadingCoronya", typeof(Image));
        ui.loadingCoronya.SetActive(false);

        // Nine canvas objects are listed here; the stories, sound test, promotion, rating and
        // loading canvases are not among them.
        ui.canvasMM = new List<GameObject> { title.gameObject, start.gameObject, modes.gameObject, vault.gameObject, overlay.gameObject, settingsCanvas.gameObject, leave.gameObject, market.gameObject, credits.gameObject };

        // Called last, once every object of the scene has been created and wired.
        Kit.fill();
    }
}
