// Scene CharacterSelection: the hero selection screen: the CharacterSelection controller with its
// canvases (background, selection, back, loading, level select, tutorial), the three hero buttons
// (Animator states idle/selected/lock) under the cursor, name, description, play button, the stats
// image (StatsImage), the big hero picture (BigHeroImage), the outfit preview and the outfit popup
// driven by CharSelOutfit on "OutfitScript", the double soul points popup, the market popup (Market),
// the back key stack (CharSelBackSys), the labels (LocalizationSelect), the lock states
// (Unlockables), music and GUI sounds, scanlines, and the data, language, store and navigation parts.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    static void buildCharacterSelection()
    {
        Kit.add<Camera>("Main Camera");
        Kit.add<EventSystem>("EventSystem");
        CharacterSelection charSel = Kit.add<CharacterSelection>("CharacterSelection");
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<Unlockables>("Unlockables");
        Kit.add<Purchaser>("Purchaser");
        CharSelBackSys backSys = Kit.add<CharSelBackSys>("CharSelBackSys");

        // Music and GUI sounds (the music plays on awake).
        AudioSource music = Kit.add<AudioSource>("Music");
        music.loop = true;
        music.playOnAwake = true;
        AudioSource guiSound = Kit.add<AudioSource>("GuiSound");
        AudioSource guiSoundItem = Kit.add<AudioSource>("GuiSoundItem");

        Canvas backgroundCanvas = Kit.add<Canvas>("BackgroundCanvas");
        Kit.add<Image>("Background", backgroundCanvas.gameObject);
        GameObject scanlines = Kit.obj("Scanlines", typeof(Canvas), typeof(Image));

        // The selection canvas: title, mode line, hero buttons with the cursor, description panel.
        Canvas selCanvas = Kit.add<Canvas>("CharacterSelCanvas");
        Text title = Kit.add<Text>("Title", selCanvas.gameObject);
        Text gameMode = Kit.add<Text>("GameModeLabel", selCanvas.gameObject);

        GameObject heroes = Kit.obj("HeroButtons", selCanvas.gameObject);
        GameObject archer = Kit.obj("ArcherButton", heroes, typeof(Image), typeof(Button), typeof(Animator));
        archer.transform.localPosition = new Vector3(-300, 150, 0);
        archer.GetComponent<Button>().onClick.AddListener(() => charSel.selectCharacter(1));
        GameObject mage = Kit.obj("WizardButton", heroes, typeof(Image), typeof(Button), typeof(Animator));
        mage.transform.localPosition = new Vector3(0, 150, 0);
        mage.GetComponent<Button>().onClick.AddListener(() => charSel.selectCharacter(2));
        GameObject knight = Kit.obj("KnightButton", heroes, typeof(Image), typeof(Button), typeof(Animator));
        knight.transform.localPosition = new Vector3(300, 150, 0);
        knight.GetComponent<Button>().onClick.AddListener(() => charSel.selectCharacter(3));
        Transform cursor = Kit.obj("Cursor", heroes, typeof(Image)).transform;

        GameObject descPanel = Kit.obj("DescriptionPanel", selCanvas.gameObject);
        Text heroName = Kit.add<Text>("HeroName", descPanel);
        Text heroDesc = Kit.add<Text>("HeroDesc", descPanel);
        Button play = Kit.obj("PlayButton", descPanel, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text playLabel = Kit.add<Text>("PlayLabel", play.gameObject);
        play.onClick.AddListener(() => charSel.play());

        // Stats bars of the hero with their captions, and the big hero picture.
        StatsImage stats = Kit.add<StatsImage>("Stats", selCanvas.gameObject);
        stats.currentStatsImg = Kit.add<Image>("StatsBars", stats.gameObject);
        Text rangeLabel = Kit.add<Text>("RangeLabel", stats.gameObject);
        Text agilityLabel = Kit.add<Text>("AgilityLabel", stats.gameObject);
        Text lifeLabel = Kit.add<Text>("LifeLabel", stats.gameObject);
        BigHeroImage bigHero = Kit.add<BigHeroImage>("BigHero", selCanvas.gameObject);
        bigHero.heroImage = Kit.add<Image>("BigHeroImage", bigHero.gameObject);

        // The outfit preview of the hero (its Animator plays e.g. "ArcherOutfitDefPrev") and the
        // button that opens the outfit popup, pushing OUTFIT on the back stack.
        GameObject outfitPanel = Kit.obj("OutfitPanel", selCanvas.gameObject);
        Text outfitsLabel = Kit.add<Text>("OutfitsLabel", outfitPanel);
        Image outfitPreview = Kit.obj("OutfitPreview", outfitPanel, typeof(Image), typeof(Animator)).GetComponent<Image>();
        Button changeOutfBttn = Kit.obj("ChangeOutfitButton", outfitPanel, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text changeLabel = Kit.add<Text>("ChangeLabel", changeOutfBttn.gameObject);
        changeOutfBttn.onClick.AddListener(() => charSel.openOutfits());
        changeOutfBttn.onClick.AddListener(() => backSys.addMenu(CharSelBackSys.OUTFIT));

        Button tutoButton = Kit.obj("TutorialButton", selCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        tutoButton.onClick.AddListener(() => charSel.showTuto());
        Button levelSelButton = Kit.obj("LevelSelButton", selCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        levelSelButton.onClick.AddListener(() => charSel.showLevelSelPanel());

        Canvas tutoImages = Kit.add<Canvas>("TutoImagesCanvas");
        tutoImages.enabled = false;
        Kit.add<Image>("TutoImage", tutoImages.gameObject);
        Button tutoClose = Kit.obj("TutoCloseButton", tutoImages.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        tutoClose.onClick.AddListener(() => charSel.hideTuto());

        // Level select (debug): the label follows the slider; apply sets the level (0: undefined, level 1).
        Canvas levelSelCanvas = Kit.add<Canvas>("LevelSelCanvas");
        Slider levelSlider = Kit.obj("LevelSelSlider", levelSelCanvas.gameObject, typeof(Slider)).GetComponent<Slider>();
        levelSlider.minValue = 0;
        levelSlider.maxValue = WarcherGame.LEVEL_8;
        levelSlider.wholeNumbers = true;
        Text levelSelText = Kit.add<Text>("LevelSelText", levelSelCanvas.gameObject);
        Button levelApply = Kit.obj("LevelSelApplyButton", levelSelCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        levelApply.onClick.AddListener(() => charSel.applyLevelSel());

        Canvas backCanvas = Kit.add<Canvas>("BackCanvas");
        Button back = Kit.obj("BackButton", backCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        back.onClick.AddListener(() => charSel.back());

        // The outfit popup: seven outfit buttons (default, A..F) with preview Animators, its cursor,
        // change (commit and close) and exit.
        Canvas outfitCanvas = Kit.add<Canvas>("OutfitCanvas");
        CharSelOutfit outfits = Kit.add<CharSelOutfit>("OutfitScript");
        Text outfitTitle = Kit.add<Text>("OutfitTitle", outfitCanvas.gameObject);
        string[] outfitNames = { "OutfitDefButton", "OutfitAButton", "OutfitBButton", "OutfitCButton", "OutfitDButton", "OutfitEButton", "OutfitFButton" };
        Button[] outfitButtons = new Button[outfitNames.Length];
        for (int i = 0; i < outfitNames.Length; i++)
        {
            int level = i + 1;
            Button b = Kit.obj(outfitNames[i], outfitCanvas.gameObject, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Button>();
            b.transform.localPosition = new Vector3(-360 + 120 * i, 0, 0);
            b.onClick.AddListener(() => outfits.selectOutfit(level));
            b.onClick.AddListener(() => outfits.selectButton(b.gameObject));
            outfitButtons[i] = b;
        }
        outfits.cursorOutfit = Kit.obj("OutfitCursor", outfitCanvas.gameObject, typeof(Image));
        Button outfitChange = Kit.obj("OutfitChangeButton", outfitCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text outfitChangeLabel = Kit.add<Text>("OutfitChangeLabel", outfitChange.gameObject);
        outfitChange.onClick.AddListener(() => outfits.changeOutfit());
        outfitChange.onClick.AddListener(() => charSel.hideOutfits());
        outfitChange.onClick.AddListener(() => backSys.popMenu());
        Button outfitExit = Kit.obj("OutfitExitButton", outfitCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text outfitExitLabel = Kit.add<Text>("OutfitExitLabel", outfitExit.gameObject);
        outfitExit.onClick.AddListener(() => charSel.hideOutfits());
        outfitExit.onClick.AddListener(() => backSys.popMenu());
        outfits.outfitBttnDef = outfitButtons[0];
        outfits.outfitBttnA = outfitButtons[1];
        outfits.outfitBttnB = outfitButtons[2];
        outfits.outfitBttnC = outfitButtons[3];
        outfits.outfitBttnD = outfitButtons[4];
        outfits.outfitBttnE = outfitButtons[5];
        outfits.outfitBttnF = outfitButtons[6];
        outfits.currOutfitSelImg = outfitPreview;

        // The double soul points offer, shown on play outside story mode when an ad is ready.
        GameObject doubleSp = Kit.obj("DoubleSpCanvas", typeof(Canvas));
        Text doubleSpTitle = Kit.add<Text>("DoubleSpTitle", doubleSp);
        Button yes = Kit.obj("DoubleSpYesButton", doubleSp, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text yesLabel = Kit.add<Text>("DoubleSpYesLabel", yes.gameObject);
        yes.onClick.AddListener(() => charSel.doubleSpResponce(true));
        Button no = Kit.obj("DoubleSpNoButton", doubleSp, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text noLabel = Kit.add<Text>("DoubleSpNoLabel", no.gameObject);
        no.onClick.AddListener(() => charSel.doubleSpResponce(false));
        doubleSp.SetActive(false);

        Canvas loadingCanvas = Kit.add<Canvas>("LoadingCanvas");
        loadingCanvas.gameObject.AddComponent<Loading>();
        Text loadingLabel = Kit.add<Text>("LoadingLabel", loadingCanvas.gameObject);

        // The market popup (heroes for sale): the market button opens it and pushes MARKET_HEROES;
        // Market.closeMarketPopup closes it and pops the entry.
        Market market = Kit.add<Market>("Market");
        GameObject marketPopup = Kit.obj("MarketPopup", market.gameObject, typeof(Canvas), typeof(Image));
        Button marketClose = Kit.obj("MarketCloseButton", marketPopup, typeof(Image), typeof(Button)).GetComponent<Button>();
        marketClose.onClick.AddListener(() => market.closeMarketPopup());
        marketPopup.SetActive(false);
        market.marketPopup = marketPopup;
        market.loadingCanvas = loadingCanvas;
        Button marketButton = Kit.obj("MarketButton", selCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        marketButton.onClick.AddListener(() => marketPopup.SetActive(true));
        marketButton.onClick.AddListener(() => backSys.addMenu(CharSelBackSys.MARKET_HEROES));

        MenuNavigation navigation = Kit.add<MenuNavigation>("MenuNavigation");
        navigation.defaultButton = play.gameObject;

        charSel.tutoImages = tutoImages;
        charSel.characterSel = selCanvas;
        charSel.loadingCanvas = loadingCanvas;
        charSel.backCanvas = backCanvas;
        charSel.backgroundCanvas = backgroundCanvas;
        charSel.marketPopup = marketPopup;
        charSel.outfitCanvas = outfitCanvas;
        charSel.currOutfitImg = outfitPreview;
        charSel.changeOutfBttn = changeOutfBttn;
        charSel.cursor = cursor;
        charSel.item1 = archer.transform;
        charSel.item2 = mage.transform;
        charSel.item3 = knight.transform;
        charSel.playButton = play;
        charSel.nameText = heroName;
        charSel.descText = heroDesc;
        charSel.archer = archer;
        charSel.mage = mage;
        charSel.knight = knight;
        charSel.music = music;
        charSel.guiSound = guiSound;
        charSel.guiSoundItem = guiSoundItem;
        charSel.doubleSpCanvas = doubleSp;
        charSel.levelSelCanvas = levelSelCanvas;
        charSel.levelSelSlider = levelSlider;
        charSel.levelSelText = levelSelText;
        charSel.scanlines = scanlines;

        LocalizationSelect loc = Kit.add<LocalizationSelect>("LocalizationSelect");
        loc.charSelTitle = title;
        loc.charName = heroName;
        loc.charDesc = heroDesc;
        loc.playBttn = playLabel;
        loc.playBttnText = playLabel;
        loc.outfitBttnText = outfitsLabel;
        loc.changeBttnText = changeLabel;
        loc.loadingLabel = loadingLabel;
        loc.rangeLabel = rangeLabel;
        loc.agilityLabel = agilityLabel;
        loc.lifeLabel = lifeLabel;
        loc.changeBttnTextIn = outfitChangeLabel;
        loc.exitBttnText = outfitExitLabel;
        loc.popupTitleText = outfitTitle;
        loc.gameModeLabel = gameMode;
        loc.doubleSpTitle = doubleSpTitle;
        loc.doubleSpYes = yesLabel;
        loc.doubleSpNo = noLabel;

        Kit.fill();
    }
}
