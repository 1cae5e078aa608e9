// Scene Level, its canvases: the top bar (tower and life bars, level, stage, score, gold, combo,
// boss rush and daily timers), level name, pause menu, settings, leave popup, game over text and
// buttons, result screen, banners, popups, tutorial, shop, revive offer, debug readout, fade.
// Each label sits under the canvas that shows or hides it; buttons and toggles call what the
// inspector would wire them to.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    /// <summary>
    /// Builds the level's canvases onto the managers buildLevel made, so it has to run after them.
    /// Labels go to LocalizationIngame for their text and to the managers that update their values.
    /// Buttons get their onClick listeners here. A button that opens a menu adds it to
    /// IngameBackSys, and a button that closes one pops it, keeping that stack matched with what is
    /// on screen.
    /// </summary>
    static void buildLevelHud()
    {
        // Each manager is looked up once. Every one of them is created in buildLevel before this
        // runs.
        LocalizationIngame loc = Kit.find<LocalizationIngame>();
        LevelManager level = Kit.find<LevelManager>();
        PauseManager pause = Kit.find<PauseManager>();
        IngameBackSys back = Kit.find<IngameBackSys>();
        IngameMenuManager menus = Kit.find<IngameMenuManager>();
        ComboManager combo = Kit.find<ComboManager>();
        LifeManager life = Kit.find<LifeManager>();
        ResistManager resist = Kit.find<ResistManager>();

        // Top bar.
        GameObject top = Kit.add<Canvas>("TopBar").gameObject;
        loc.topBarTower = Kit.add<Text>("TowerTitle", top);
        resist.ResistBar = Kit.add<Slider>("TowerBar", top);
        for (int i = 1; i <= 15; i++)
            Kit.set(resist, "TLifeToggle" + i, Kit.obj("TowerBlock" + i, resist.ResistBar.gameObject, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>());
        loc.topBarLife = Kit.add<Text>("LifeTitle", top);
        GameObject lifeBar = Kit.obj("LifeBar", top, typeof(RectTransform));
        for (int i = 1; i <= 10; i++)
            Kit.set(life, "LifeToggle" + i, Kit.obj("Life" + i, lifeBar, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>());
        loc.topBarLevel = Kit.obj("LevelLabel", top, typeof(Text), typeof(LvLManager)).GetComponent<Text>();
        loc.topBarStage = Kit.obj("StageLabel", top, typeof(Text), typeof(StageLabel)).GetComponent<Text>();
        ScoreManager score = Kit.find<ScoreManager>();
        score.scoreLabel = Kit.add<Text>("ScoreTitle", top);
        // The same Text is ScoreManager's scoreLabel and LocalizationIngame's topBarScore. This
        // shared label is what ScoreManager's Start reads after LocalizationIngame's Start has
        // filled it.
        loc.topBarScore = score.scoreLabel;
        score.text = Kit.add<Text>("ScoreLabel", top);
        Kit.obj("GoldLabel", top, typeof(Text), typeof(GoldManager));
        loc.topBarBoss = Kit.add<Text>("BossTitle", top);
        loc.topBarCombo = Kit.add<Text>("ComboTitle", top);
        combo.comboBarBackground = Kit.obj("ComboBarBackground", top, typeof(Image), typeof(Animator)).GetComponent<Image>();
        combo.comboSliderA = Kit.add<Slider>("ComboSliderA", top);
        // The second combo bar has twice the range of the first: 200 against 100.
        combo.comboSliderA.maxValue = 100f;
        combo.fillImageFirstBar = Kit.add<Image>("ComboFillA", combo.comboSliderA.gameObject);
        combo.comboSliderB = Kit.add<Slider>("ComboSliderB", top);
        combo.comboSliderB.maxValue = 200f;
        combo.fillImageSecondBar = Kit.add<Image>("ComboFillB", combo.comboSliderB.gameObject);
        combo.comboNumber = Kit.obj("ComboMultiplier", top, typeof(Text), typeof(Animator));
        // comboNumber holds the object, for its Animator. comboMultiplierLabel holds the Text on
        // that same object.
        combo.comboMultiplierLabel = combo.comboNumber.GetComponent<Text>();
        // Boss rush timers: each value label sits under its caption.
        BossRushTime rush = Kit.find<BossRushTime>();
        loc.bossRushTime = Kit.add<Text>("BossRushTimeTitle", top);
        rush.timeLabel = Kit.add<Text>("BossRushTimeLabel", loc.bossRushTime.gameObject);
        loc.bossRushRecord = Kit.add<Text>("BossRushRecordTitle", top);
        rush.bestTimeLabel = Kit.add<Text>("BossRushRecordLabel", loc.bossRushRecord.gameObject);
        // Daily challenge timer, hidden outside balloons mode, and its last-seconds countdown.
        DailyManager daily = Kit.find<DailyManager>();
        // The caption and value are both children of timeObj, so switching timeObj hides the whole
        // daily timer.
        daily.timeObj = Kit.obj("DailyTimer", top, typeof(RectTransform));
        loc.dailyTime = Kit.add<Text>("DailyTimeTitle", daily.timeObj);
        daily.timeLabel = Kit.add<Text>("DailyTimeLabel", daily.timeObj);
        daily.countDownLabel = Kit.obj("CountDown", top, typeof(Text), typeof(Animator));
        daily.countDownLabel.SetActive(false);

        // Level name, shown as the level starts.
        pause.LevelName = Kit.add<Canvas>("LevelNameCanvas");
        pause.levelNameTx = Kit.obj("LevelNameText", pause.LevelName.gameObject, typeof(Text), typeof(Animator)).GetComponent<Text>();
        // The level name text carries its own Animator, starting on LevelNameIntro.
        pause.levelNameTx.GetComponent<Animator>().defaultState = "LevelNameIntro";

        // Pause menu.
        pause.pauseMenu = Kit.add<Canvas>("PauseMenu");
        GameObject pm = pause.pauseMenu.gameObject;
        // PauseManager holds the pause menu as a Canvas, and IngameMenuManager holds the same
        // object as a GameObject.
        menus.pauseMenu = pm;
        loc.pauseTitle = Kit.add<Text>("PauseTitle", pm);
        pause.continueButton = Kit.add<Button>("ContinueBtn", pm);
        loc.continueBttn = Kit.add<Text>("ContinueText", pause.continueButton.gameObject);
        // A UnityEvent runs its listeners in the order they were added. The menu closes first,
        // then its entry leaves the back stack.
        pause.continueButton.onClick.AddListener(() => pause.ClosePauseMenu());
        pause.continueButton.onClick.AddListener(() => back.popMenu());
        Button retry = Kit.add<Button>("RetryBtn", pm);
        loc.retryBttn = Kit.add<Text>("RetryText", retry.gameObject);
        // The argument tells the leave popup which way out was picked: 1 from Retry, 2 from Main
        // Menu. Both push the same LEAVE_GAME entry.
        retry.onClick.AddListener(() => pause.showLeavePopup(1));
        retry.onClick.AddListener(() => back.addMenu(IngameBackSys.LEAVE_GAME));
        Button mainMenu = Kit.add<Button>("MainMenuBtn", pm);
        loc.mainMenuBttn = Kit.add<Text>("MainMenuText", mainMenu.gameObject);
        mainMenu.onClick.AddListener(() => pause.showLeavePopup(2));
        mainMenu.onClick.AddListener(() => back.addMenu(IngameBackSys.LEAVE_GAME));
        Button settings = Kit.add<Button>("SettingsBtn", pm);
        loc.settingsBttn = Kit.add<Text>("SettingsText", settings.gameObject);
        settings.onClick.AddListener(() => pause.ShowSettings());
        settings.onClick.AddListener(() => back.addMenu(IngameBackSys.SETTINGS));
        // Menu navigation starts on Continue.
        pm.AddComponent<MenuNavigation>().defaultButton = pause.continueButton.gameObject;

        // Settings are built here, before the Kit.find<SettingsWarcher> further down that expects
        // one to exist.
        buildLevelSettings(loc, pause, back, menus);

        // Leave popup (retry or main menu from the pause menu).
        pause.leavePopupCanvas = Kit.add<Canvas>("LeavePopup");
        GameObject lp = pause.leavePopupCanvas.gameObject;
        loc.leaveDesc = Kit.add<Text>("LeaveText", lp);
        // The popup's description is one Text, shared by LocalizationIngame and PauseManager.
        pause.leaveText = loc.leaveDesc;
        Button yes = Kit.add<Button>("YesBtn", lp);
        loc.yesBttn = Kit.add<Text>("YesText", yes.gameObject);
        yes.onClick.AddListener(() => pause.leavePopup());
        Button no = Kit.add<Button>("NoBtn", lp);
        loc.noBttn = Kit.add<Text>("NoText", no.gameObject);
        no.onClick.AddListener(() => pause.hideLeavePopup());
        no.onClick.AddListener(() => back.popMenu());

        // Game over: the text, then the buttons.
        pause.gameOverText = Kit.add<Canvas>("GameOverText");
        // PauseManager and LevelManager share both game over canvases.
        level.gameOverText = pause.gameOverText;
        pause.gameOverTitle = Kit.add<Text>("GameOverTitle", pause.gameOverText.gameObject);
        // This title is a fixed string set here, not one of the localized labels.
        pause.gameOverTitle.text = "GAME OVER";
        pause.gameOverDesc = Kit.add<Text>("GameOverDesc", pause.gameOverText.gameObject);
        pause.gameOverButtons = Kit.add<Canvas>("GameOverButtons");
        level.gameOverButtons = pause.gameOverButtons;
        pause.retryButton = Kit.add<Button>("RetryBtnGO", pause.gameOverButtons.gameObject);
        loc.retryBttnGO = Kit.add<Text>("RetryTextGO", pause.retryButton.gameObject);
        pause.retryButton.onClick.AddListener(() => pause.RetryLevel());
        Button mmGO = Kit.add<Button>("MainMenuBtnGO", pause.gameOverButtons.gameObject);
        loc.mmBttn = Kit.add<Text>("MainMenuTextGO", mmGO.gameObject);
        mmGO.onClick.AddListener(() => pause.ExitToMainMenu());

        // Result screen: captions with their values, revealed one by one; a tap skips.
        pause.resultScr = Kit.add<Canvas>("ResultScreen");
        level.resultScr = pause.resultScr;
        GameObject rs = pause.resultScr.gameObject;
        loc.score = Kit.add<Text>("ScoreCaption", rs);
        // Each caption in loc pairs with a numbered value label in PauseManager, ScoreValue to
        // FinalScoreValue, scoreLabel1 to scoreLabel7. The soul points image sits between the
        // Earned caption and its value.
        pause.scoreLabel1 = Kit.add<Text>("ScoreValue", rs);
        loc.goldEarned = Kit.add<Text>("GoldCaption", rs);
        pause.scoreLabel2 = Kit.add<Text>("GoldValue", rs);
        loc.ssCasted = Kit.add<Text>("SoulStrikesCaption", rs);
        pause.scoreLabel3 = Kit.add<Text>("SoulStrikesValue", rs);
        loc.enemiesStoped = Kit.add<Text>("EnemiesCaption", rs);
        pause.scoreLabel4 = Kit.add<Text>("EnemiesValue", rs);
        loc.soulsCaught = Kit.add<Text>("SoulsCaption", rs);
        pause.scoreLabel5 = Kit.add<Text>("SoulsValue", rs);
        loc.earned = Kit.add<Text>("EarnedCaption", rs);
        pause.soulEarnedImage = Kit.obj("SoulPointsImage", rs, typeof(Image), typeof(Animator)).GetComponent<Image>();
        pause.scoreLabel6 = Kit.add<Text>("EarnedValue", rs);
        loc.finalScore = Kit.add<Text>("FinalScoreCaption", rs);
        pause.scoreLabel7 = Kit.add<Text>("FinalScoreValue", rs);
        Kit.add<Button>("SkipResultBtn", rs).onClick.AddListener(() => pause.skipResultScreen());

        // Banners: tower protected / more levels, and the end of a boss rush.
        level.bossEndTx = Kit.add<Canvas>("BossEndCanvas");
        level.bossEndLabel = Kit.add<Text>("BossEndLabel", level.bossEndTx.gameObject);
        Canvas rushEnd = Kit.add<Canvas>("BossRushEndCanvas");
        // This canvas starts disabled. Only its Text is handed on, as loc.bossRushEnd.
        rushEnd.enabled = false;
        loc.bossRushEnd = Kit.add<Text>("BossRushEndText", rushEnd.gameObject);

        // Coronya's dialog box, with its blinking next arrow.
        Canvas dialog = Kit.add<Canvas>("CoronyaDialog");
        // The dialog starts disabled.
        dialog.enabled = false;
        loc.coronya = Kit.add<Text>("CoronyaText", dialog.gameObject);
        Kit.obj("NextDialogArrow", dialog.gameObject, typeof(Image), typeof(NextDialogArrow));

        // Popups: combo levels, tower destroyed, hero defeated.
        PopupMessage popups = Kit.add<PopupMessage>("PopupMessage");
        GameObject pc = Kit.add<Canvas>("PopupCanvas", popups.gameObject).gameObject;
        popups.comboLvl2 = Kit.add<Image>("ComboLvl2", pc);
        popups.comboLvl3 = Kit.add<Image>("ComboLvl3", pc);
        popups.towerDestroyed = Kit.add<Image>("TowerDestroyed", pc);
        // The two defeat popups start inactive, while the two combo level images are left active.
        popups.towerDestroyed.gameObject.SetActive(false);
        popups.heroDefeated = Kit.add<Image>("HeroDefeated", pc);
        popups.heroDefeated.gameObject.SetActive(false);

        // Tutorial menu (shown by Tutorial on the first story level), market guide.
        menus.tutoMenu = Kit.add<Canvas>("TutorialMenu").gameObject;
        Button skip = Kit.add<Button>("TutoSkipBtn", menus.tutoMenu);
        loc.skipBttn = Kit.add<Text>("TutoSkipText", skip.gameObject);
        // Skip goes through the static Tutorial.tut.
        skip.onClick.AddListener(() => Tutorial.tut.skip());
        menus.marketMenu = Kit.add<Canvas>("MarketMenu").gameObject;
        // The market guide starts inactive. It also becomes the Market's popup at the end of this
        // method.
        menus.marketMenu.SetActive(false);
        menus.eventSystem = Kit.find<EventSystem>().gameObject;

        // The seller's shop, the mercenary popup and the revive offer.
        IngameShop shop = Kit.find<IngameShop>();
        // The shop canvas hangs under the IngameShop object that buildLevel tagged. Exit closes it
        // and pops the back stack.
        shop.shopCanvas = Kit.add<Canvas>("ShopCanvas", shop.gameObject);
        Button shopExit = Kit.add<Button>("ShopExitBtn", shop.shopCanvas.gameObject);
        shopExit.onClick.AddListener(() => shop.CloseIngameShop());
        shopExit.onClick.AddListener(() => back.popMenu());
        MercenaryManager mercs = Kit.find<MercenaryManager>();
        mercs.popupCanvas = Kit.add<Canvas>("MercenaryPopup", mercs.gameObject);
        // The mercenary popup starts disabled.
        mercs.popupCanvas.enabled = false;
        AdvertisementManager ads = Kit.find<AdvertisementManager>();
        ads.adDialog = Kit.add<Canvas>("ReviveDialog", ads.gameObject);
        ads.yesButton = Kit.add<Button>("ReviveYesBtn", ads.adDialog.gameObject);
        // The revive buttons get fixed Yes and No strings, not localized ones.
        Kit.add<Text>("ReviveYes", ads.yesButton.gameObject).text = "Yes";
        // dialogResponce receives true from Yes and false from No. No also pops the back stack.
        ads.yesButton.onClick.AddListener(() => ads.dialogResponce(true));
        Button adNo = Kit.add<Button>("ReviveNoBtn", ads.adDialog.gameObject);
        Kit.add<Text>("ReviveNo", adNo.gameObject).text = "No";
        adNo.onClick.AddListener(() => ads.dialogResponce(false));
        adNo.onClick.AddListener(() => back.popMenu());

        // Debug readout (filled only while TestConfigLoader.showDebug) and on-screen log.
        GameObject dbg = Kit.add<Canvas>("DebugCanvas").gameObject;
        DebugScreen ds = Kit.find<DebugScreen>();
        ds.FPS = Kit.add<Text>("DebugFPS", dbg);
        ds.time = Kit.add<Text>("DebugTime", dbg);
        ds.enKill = Kit.add<Text>("DebugEnemiesKilled", dbg);
        ds.enSpawned = Kit.add<Text>("DebugEnemiesSpawned", dbg);
        ds.soulsCaught = Kit.add<Text>("DebugSoulsCaught", dbg);
        ds.heroXP = Kit.add<Text>("DebugHeroXP", dbg);
        ds.xpNeeded = Kit.add<Text>("DebugXPNeeded", dbg);
        ds.goldSpent = Kit.add<Text>("DebugGoldSpent", dbg);
        ds.luck = Kit.add<Text>("DebugLuck", dbg);
        ds.maxCombo = Kit.add<Text>("DebugMaxCombo", dbg);
        // ComboManager's fpsText lives on the debug canvas beside DebugScreen's readouts.
        combo.fpsText = Kit.add<Text>("DebugComboFPS", dbg);
        DebugLogUI log = Kit.find<DebugLogUI>();
        log.panel = Kit.obj("DebugLogPanel", dbg, typeof(Image));
        log.textArea = Kit.add<Text>("DebugLogText", log.panel);

        // Scanlines overlay and the screen fade with its loading canvas.
        level.scanlines = Kit.obj("Scanlines", typeof(Image));
        // This relies on a SettingsWarcher already existing. buildLevelSettings, which ran
        // earlier, got one from settingsPanel.
        Kit.find<SettingsWarcher>().scanlinesObj = level.scanlines;
        ScreenFade fade = Kit.obj("ScreenFade", typeof(Animator), typeof(ScreenFade)).GetComponent<ScreenFade>();
        fade.screenFadeCanvas = Kit.add<Canvas>("ScreenFadeCanvas", fade.gameObject);
        Kit.add<Image>("FadeImage", fade.screenFadeCanvas.gameObject);
        // This loading canvas is shared with the Market below.
        fade.loadingCanvas = Kit.obj("LoadingCanvas", fade.gameObject, typeof(Canvas), typeof(Loading)).GetComponent<Canvas>();
        // The market's buying popup, reached from the market guide.
        Market market = Kit.add<Market>("Market");
        market.marketPopup = menus.marketMenu;
        market.loadingCanvas = fade.loadingCanvas;
    }

    /// <summary>The in-game settings screen: titles, On/Off toggles, language and back buttons.</summary>
    static void buildLevelSettings(LocalizationIngame loc, PauseManager pause, IngameBackSys back, IngameMenuManager menus)
    {
        pause.SettingsCanvas = Kit.add<Canvas>("SettingsCanvas");
        // settingsPanel returns the settings component. The panel and toggle labels this method
        // uses are read from it.
        SettingsWarcher set = settingsPanel(pause.SettingsCanvas);
        // PauseManager shows the canvas; IngameMenuManager switches the panel on it.
        menus.settingsMenu = set.panel.gameObject;
        GameObject p = set.panel.gameObject;
        loc.settingsTitle = Kit.add<Text>("SettingsTitle", p);
        // Each settingTitle call gets one named setting's title Text from the settings object: six
        // of them here.
        loc.musicTitle = settingTitle(set, "Music");
        loc.sfxTitle = settingTitle(set, "SFX");
        loc.tutoTitle = settingTitle(set, "Tutorial");
        loc.scrBttnTitle = settingTitle(set, "ScreenButtons");
        loc.notificationsTitle = settingTitle(set, "Notifications");
        loc.scanlinesToggleTitle = settingTitle(set, "Scanlines");
        loc.langTitle = Kit.add<Text>("LangTitle", p);
        Button lang = Kit.add<Button>("LangBtn", p);
        set.langBttn = Kit.add<Text>("LangText", lang.gameObject);
        // The language button's label is kept on the settings object, as langBttn.
        lang.onClick.AddListener(() => set.changeLang());
        Button close = Kit.add<Button>("BackBtn", p);
        loc.backtBttn = Kit.add<Text>("BackText", close.gameObject);
        close.onClick.AddListener(() => pause.CloseSettings());
        close.onClick.AddListener(() => back.popMenu());
        // LocalizationIngame gets the very Text objects the settings component already holds, so
        // both refer to the same labels. That includes the language label made above.
        loc.musicTextToggle = set.musicText;
        loc.sfxTextToggle = set.sfxText;
        loc.tutoTextToggle = set.tutoText;
        loc.scrBttnT = set.scrBttnText;
        loc.notificationsToggleTitle = set.notifText;
        loc.hapticToggleTitle = set.hapticTitle;
        loc.langBttn = set.langBttn;
    }
}
