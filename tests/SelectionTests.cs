// Hero selection, outfits, back keys (selection, market), credits, small screens.
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads CharacterSelection, Market or Credits and checks what the hero screen, its outfit panel
/// and the back-key stacks of CharSelBackSys and MarketBackSys show and save. select seeds the
/// mode, sound and unlocked ids in PlayerPrefs before the scene starts, so only Archer is playable
/// unless a test passes more ids. Hero and outfit state is read from Animator state names and
/// sprite override names. Actions go through named buttons' listeners or through Play.call with a
/// method name and string arguments, and each scene switch is checked after a short wait.
/// </summary>
public class SelectionTests
{
    static void select(int mode, params string[] unlocked)
    {
        Play.scene("CharacterSelection", () =>
        {
            WarcherGame.currentMode = mode;
            // Sound is switched on for every test that uses select. Each unlocked id is saved as
            // 1, which is the value the lock checks read.
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("SFX", 1);
            foreach (string id in unlocked) PlayerPrefs.SetInt(id, 1);
        });
        Play.wait(0.1f);
    }

    /// <summary>
    /// Returns the current Animator state name; the tests compare it with names such as selected,
    /// lock, idle and the outfit preview states.
    /// </summary>
    static string state(string name) { return GameObject.Find(name).GetComponent<Animator>().currentState; }
    static void click(string name) { GameObject.Find(name).GetComponent<Button>().onClick.Invoke(); }

    [Fact]
    public void ArcherIsSelectedAndPlayStartsTheStoryLevel()
    {
        // In story mode the screen opens on Archer with the other two heroes shown locked. Playing
        // loads the Level scene and counts one play.
        select(WarcherGame.STORY_MODE);
        Assert.Equal(WarcherGame.ARCHER, WarcherGame.characterSelected);
        Assert.Equal("selected", state("ArcherButton"));
        Assert.Equal("lock", state("WizardButton"));
        Assert.Equal("lock", state("KnightButton"));
        Assert.Contains("HeroName: Archer", Play.screen());
        Assert.Contains("GameModeLabel: Game Mode: Story", Play.screen());
        Play.call("CharacterSelection.play");
        Play.wait(0.1f);
        Assert.Equal("Level", Engine.activeScene);
        Assert.Equal(1, PlayerPrefs.GetInt(DataManager.PLAY_TIMES));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(2, "Wizard", false)]
    [InlineData(2, "Wizard", true)]
    [InlineData(3, "Knight", false)]
    [InlineData(3, "Knight", true)]
    public void HeroLockBlocksPlayAndItsPicturesFollow(int hero, string id, bool unlocked)
    {
        select(WarcherGame.STORY_MODE, unlocked ? new[] { id } : new string[0]);
        // The hero number is passed as a string: 2 is Wizard and 3 is Knight.
        Play.call("CharacterSelection.selectCharacter", hero.ToString());
        CharacterSelection cs = Play.get<CharacterSelection>();
        Assert.Equal(unlocked, cs.playButton.interactable);
        Assert.Equal(unlocked, cs.changeOutfBttn.interactable);
        Assert.Equal(unlocked ? "selected" : "lock", state(id + "Button"));
        Assert.Equal("idle", state("ArcherButton"));
        // The cursor moves onto the picked button even when the hero is locked; only play and
        // outfit change are disabled.
        Assert.Equal(GameObject.Find(id + "Button").transform.localPosition, cs.cursor.localPosition);
        Assert.Contains("HeroName: " + id, Play.screen());
        // Hero 3's stats and lock sprites use the kina prefix while its big image uses the
        // lowercased id, so Knight gives kinaStatsImg and knightSprite.
        string prefix = hero == 2 ? "wizard" : "kina";
        Assert.Equal(prefix + "StatsImg", Play.get<StatsImage>().currentStatsImg.overrideSprite.name);
        Assert.Equal(id.ToLower() + "Sprite", Play.get<BigHeroImage>().heroImage.overrideSprite.name);
        Image preview = Play.get<CharSelOutfit>().currOutfitSelImg;
        // A locked hero's outfit preview has its animator off and shows the lock sprite; an
        // unlocked one animates and has no override.
        Assert.Equal(unlocked, preview.GetComponent<Animator>().enabled);
        Assert.Equal(unlocked ? null : prefix + "LockSprt", preview.overrideSprite?.name);
        // Going back to Archer turns play back on, so the lock is worked out again on each
        // selection.
        Play.call("CharacterSelection.selectCharacter", "1");
        Assert.True(cs.playButton.interactable);
    }

    [Theory]
    [InlineData(1, 0, "Game Mode: Arcade")]
    [InlineData(0, 1, "Modo de juego: Arcade")]
    public void LabelsAndSoundFollowTheSavedSettings(int sound, int dontRate, string modeLine)
    {
        Play.scene("CharacterSelection", () =>
        {
            WarcherGame.currentMode = WarcherGame.ARCADE_MODE;
            // One value drives all of them: 1 means English with music and both GUI sounds on, 0
            // means Spanish, muted music and zero volume.
            PlayerPrefs.SetInt("Music", sound);
            PlayerPrefs.SetInt("SFX", sound);
            PlayerPrefs.SetInt("Language", sound == 1 ? WarcherGame.ENGLISH : WarcherGame.SPANISH);
            PlayerPrefs.SetInt(DataManager.DONT_SHOW_RATE, dontRate);
        });
        Play.wait(0.1f);
        CharacterSelection cs = Play.get<CharacterSelection>();
        Assert.Equal(sound == 0, cs.music.mute);
        Assert.Equal(sound, cs.guiSound.volume);
        Assert.Equal(sound, cs.guiSoundItem.volume);
        Assert.Contains("GameModeLabel: " + modeLine, Play.screen());
        Assert.Contains("RangeLabel: " + LanguageManager.Instance.GetTextValue("CharacterSel.Range"), Play.screen());
        Play.call("CharacterSelection.startGame");
        // startGame counts a play only when the rating prompt is still allowed: DONT_SHOW_RATE 0
        // gives 1 and 1 gives 0.
        Assert.Equal(1 - dontRate, PlayerPrefs.GetInt(DataManager.PLAY_TIMES));
    }

    [Theory]
    [InlineData(ShowResult.Finished, true, true, true)]
    [InlineData(ShowResult.Skipped, true, false, false)]
    [InlineData(ShowResult.Failed, true, false, false)]
    [InlineData(ShowResult.Finished, false, true, false)]
    public void DoubleSoulPointsOfferOutsideStoryMode(ShowResult result, bool yes, bool starts, bool doubled)
    {
        // Outside story mode, play first opens the double soul points offer instead of loading the
        // level.
        select(WarcherGame.ARCADE_MODE);
        Advertisement.nextResult = result;
        Play.call("CharacterSelection.play");
        Assert.True(Play.get<CharacterSelection>().doubleSpCanvas.activeSelf);
        // Yes with a finished ad starts the level with doubling on. Yes with a skipped or failed
        // ad stays on the offer. No starts without doubling whatever the ad result.
        Play.call("CharacterSelection.doubleSpResponce", yes.ToString());
        Play.wait(0.1f);
        Assert.Equal(starts ? "Level" : "CharacterSelection", Engine.activeScene);
        Assert.Equal(doubled, WarcherGame.isDoubleSpActive);
        if (!starts) Assert.True(Play.get<CharacterSelection>().doubleSpCanvas.activeSelf);
    }

    [Theory]
    [InlineData(3, "Level: 3", 3, 1)]
    [InlineData(0, "Level: Undefined", 1, 0)]
    public void LevelSelectSetsTheLevel(int value, string label, int level, int debug)
    {
        select(WarcherGame.STORY_MODE);
        // Level 5 is set beforehand so both rows prove that apply overwrites it.
        WarcherGame.currentLevel = 5;
        // The slider goes to 6 first, so setting the tested value is always a change even if it
        // matches the slider's start.
        Play.run("call CharacterSelection.showLevelSelPanel", "set CharacterSelection.levelSelSlider.value 6",
            "set CharacterSelection.levelSelSlider.value " + value, "wait 0.05");
        Assert.Contains("LevelSelText: " + label, Play.screen());
        click("LevelSelApplyButton");
        // Slider value 3 applies level 3 with debug mode 1. Value 0 is shown as Undefined and
        // applies level 1 with debug mode 0.
        Assert.Equal(level, WarcherGame.currentLevel);
        Assert.Equal(debug, WarcherGame.isDebugMode);
        Assert.False(Play.get<CharacterSelection>().levelSelCanvas.enabled);
    }

    [Fact]
    public void OutfitsShowLocksPreviewAndCommitForTheHeroOnly()
    {
        // Wizard and its outfit B are unlocked, so outfit A must show as locked and B as
        // available.
        select(WarcherGame.STORY_MODE, "Wizard", "WizardOutfitB");
        Play.call("CharacterSelection.selectCharacter", "2");
        click("ChangeOutfitButton");
        CharSelOutfit o = Play.get<CharSelOutfit>();
        Assert.Equal("WizardOutfitDefPrev", state("OutfitDefButton"));
        Assert.Equal("wizardOutfALock", o.outfitBttnA.GetComponent<Image>().overrideSprite.name);
        Assert.False(o.outfitBttnA.interactable);
        Assert.Equal("wizardOutfB", o.outfitBttnB.GetComponent<Image>().overrideSprite.name);
        // Picking B moves the outfit cursor onto it, starts its preview state and clears its
        // sprite override.
        click("OutfitBButton");
        Assert.Equal(o.outfitBttnB.transform.position, o.cursorOutfit.transform.position);
        Assert.Equal("WizardOutfitBPrev", state("OutfitBButton"));
        Assert.Null(o.outfitBttnB.GetComponent<Image>().overrideSprite);
        // Committing stores 3 as the wizard's outfit and leaves the archer on the default; the
        // panel closes and the main preview shows the new outfit.
        click("OutfitChangeButton");
        Assert.Equal(3, WarcherGame.currentOutfitWizard);
        Assert.Equal(WarcherGame.OUTFIT_DEF, WarcherGame.currentOutfitArcher);
        Assert.Equal("WizardOutfitBPrev", state("OutfitPreview"));
        Assert.False(Play.get<CharacterSelection>().outfitCanvas.enabled);
        Play.call("CharacterSelection.selectCharacter", "1");
        // The preview and the outfit panel's lock sprites follow whichever hero is selected.
        Assert.Equal("ArcherOutfitDefPrev", state("OutfitPreview"));
        click("ChangeOutfitButton");
        Assert.Equal("archerOutfALock", o.outfitBttnA.GetComponent<Image>().overrideSprite.name);
    }

    [Fact]
    public void SelectionBackKeyClosesOutfitsAndMarketThenLeaves()
    {
        select(WarcherGame.STORY_MODE);
        // Set here so the test can check that leaving the selection screen clears it.
        WarcherGame.showAnimIntro = true;
        click("ChangeOutfitButton");
        Play.run("key escape");
        Assert.False(Play.get<CharacterSelection>().outfitCanvas.enabled);
        click("MarketButton");
        Play.call("Market.closeMarketPopup");
        Assert.False(Play.get<Market>().marketPopup.activeSelf);
        // After the outfit panel and market popup close, only the no-menu entry is left.
        Assert.Equal(new[] { CharSelBackSys.NO_MENU }, Play.get<CharSelBackSys>().menuStack);
        Assert.Equal("CharacterSelection", Engine.activeScene);
        // A second back press before the scene has changed finds the stack empty.
        Play.get<CharSelBackSys>().onBackPressed();
        Play.get<CharSelBackSys>().onBackPressed();
        Play.wait(0.1f);
        Assert.Equal("MenuScene", Engine.activeScene);
        Assert.False(WarcherGame.showAnimIntro);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MarketBackKeyClosesRedeemAndPopupUnlessBlockedThenLeaves()
    {
        // The Market scene reads the saved language on load, so the localized play label comes out
        // in German.
        Play.scene("Market", () => PlayerPrefs.SetInt("Language", WarcherGame.GERMAN));
        Assert.Equal(WarcherGame.GERMAN, WarcherGame.currentLanguage);
        Assert.Equal("Spielen", LanguageManager.Instance.GetTextValue("CharacterSel.PlayBttn"));
        click("RedeemButton");
        // Escape closes the redeem canvas before anything else.
        Play.run("key escape");
        Assert.False(Play.get<CodeRedeemer>().redeemCanvas.enabled);
        click("MarketItemButton");
        MarketBackSys back = Play.get<MarketBackSys>();
        // While canPressBackKey is false, escape leaves the item popup open; once it is true
        // again, the same key closes it.
        back.canPressBackKey = false;
        Play.run("key escape");
        Assert.True(Play.get<Market>().marketPopup.activeSelf);
        back.canPressBackKey = true;
        Play.run("key escape");
        Assert.False(Play.get<Market>().marketPopup.activeSelf);
        Assert.Equal("Market", Engine.activeScene);
        // With nothing open, two back presses in a row must leave for the menu without errors.
        back.onBackPressed();
        back.onBackPressed();
        Play.wait(0.1f);
        Assert.Equal("MenuScene", Engine.activeScene);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void CreditsLabelsFillOnceAndUnknownKeepsItsText()
    {
        // Credit labels are filled when the scene starts.
        Play.scene("Credits");
        Assert.Contains("ThanksLabel: Thank you for playing!", Play.screen());
        // A label added afterwards with an identifier no entry matches keeps its own text, and a
        // label changed after start is not filled again, so the fill happens once.
        Text extra = Kit.add<Text>("ExtraLabel", GameObject.Find("CreditsCanvas"));
        extra.text = "authored";
        extra.gameObject.AddComponent<CreditsLabel>().identifier = "Nobody";
        Text title = GameObject.Find("TitleLabel").GetComponent<Text>();
        title.text = "changed";
        Play.wait(0.1f);
        Assert.Equal("authored", extra.text);
        Assert.Equal("changed", title.text);
    }

    [Fact]
    public void LoadingShowsItsCanvasAndNavigationSelectsItsButton()
    {
        select(WarcherGame.STORY_MODE);
        // The selection screen gives keyboard or controller focus to the play button on load.
        Assert.Same(GameObject.Find("PlayButton"), EventSystem.current.currentSelectedGameObject);
        Canvas loading = Play.get<Loading>().GetComponent<Canvas>();
        Vector3 camera = Camera.main.transform.position;
        Assert.False(loading.enabled);
        // Showing the loading screen enables its canvas and leaves the main camera where it was.
        Play.call("Loading.showLoading");
        Assert.True(loading.enabled);
        Assert.Equal(camera, Camera.main.transform.position);
    }
}
