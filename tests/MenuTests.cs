// Main menu, daily gate, back key, settings in the menu, promotion, stories.
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the main menu scene and checks the UI manager, the live back-key stack of
/// MainMenuBackSys, and what lands in PlayerPrefs. Every test loads MenuScene through menu, whose
/// optional callback seeds preferences and static game flags before the scene reads them. returning
/// adds the returning-player setup and waits out the entrance. Screens are opened by firing named
/// buttons' onClick listeners and closed by simulated escape presses. The stack is compared after
/// each step, so a screen that skips its push or pop shows up as a wrong list. The entrance test
/// samples the animation at fixed times, so retiming the animation means moving those waits.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Both properties read the singleton on every access, so after a reload they follow the new
    /// scene's instance; stack hands back the list object itself, so an assertion sees its current
    /// contents.
    /// </summary>
    static UIManagerScript ui { get { return UIManagerScript.Instance; } }
    static List<int> stack { get { return MainMenuBackSys.Instance.menuStack; } }
    static string text(string key) { return LanguageManager.Instance.GetTextValue(key); }
    /// <summary>
    /// GetField with only a name finds public instance fields, so each name passed in must be one;
    /// a wrong name makes GetValue run on null and fail with a NullReferenceException rather than
    /// an assertion.
    /// </summary>
    static object field(string name) { return typeof(SettingsWarcher).GetField(name).GetValue(SettingsWarcher.Instance); }
    /// <summary>
    /// Fires the button's listeners directly instead of simulating a pointer press, so the result
    /// depends only on what the handlers do.
    /// </summary>
    static void click(string name) { GameObject.Find(name).GetComponent<Button>().onClick.Invoke(); }

    static void menu(Action before = null)
    {
        // before goes to Play.scene together with the scene name; the short wait lets the scene's
        // first frames run before anything is asserted.
        Play.scene("MenuScene", before);
        Play.wait(0.1f);
    }

    static void returning(int plays = 0, int first = 1, float secs = 4)
    {
        // As traced through the tests: plays 5 with first 0 brings up only the rating prompt
        // (stack 0, 9); plays 5 with first 1 adds the promotion on top (0, 9, 7); plays 0 with
        // first 1 shows only the promotion.
        menu(() => { WarcherGame.showAnimIntro = true; PlayerPrefs.SetInt(DataManager.PLAYER_FIRST_TIME, first); PlayerPrefs.SetInt(DataManager.PLAY_TIMES, plays); });
        Play.wait(secs);
    }

    [Fact]
    public void EntranceTitleShakeButtonsOverlayThenPrompts()
    {
        // At 2.3 seconds the title is still fully transparent; the next checks sample 2.5 s (title
        // visible, shake on, fade panel off) and 2.8 s (shake off but the entrance not yet marked
        // done).
        returning(5, 0, 2.3f);
        Assert.Equal(0, ui.mainTitle.GetComponent<Image>().color.a);
        Play.wait(0.2f);
        Assert.True(ui.mainTitle.GetComponent<Image>().color.a > 0 && CameraShake.camShk.enabled && !ui.mainPanelFade.activeSelf);
        Play.wait(0.3f);
        Assert.False(CameraShake.camShk.enabled || ui.entranceAnimationDone);
        Assert.Equal(0, ui.fadeCanvasGroup.alpha);
        // At about 3.8 s the buttons have reached their target and faded in. Because first is 0,
        // only the rating prompt follows, with no promotion.
        Play.wait(1);
        Assert.True(Vector3.Distance(ui.starButtonsPos.position, ui.starButtonsPanel.position) < 0.01f);
        Assert.True(ui.fadeCanvasGroup.alpha >= 1);
        Assert.True(Play.get<RateThisGame>().rateCanvas.enabled && !PromotionManager.Instance.canvas.enabled);
        Assert.Equal(new[] { 0, 9 }, stack);
    }

    [Fact]
    public void PlainArrivalShowsTitleAndButtonsSwapCanvases()
    {
        // Without showAnimIntro the entrance is skipped, so the done flag, full alpha and final
        // button position all hold right after loading.
        menu();
        Assert.True(ui.entranceAnimationDone);
        Assert.Equal(1, ui.fadeCanvasGroup.alpha);
        Assert.True(Vector3.Distance(ui.starButtonsPos.position, ui.starButtonsPanel.position) < 0.01f);
        click("StartBtn");
        Assert.True(ui.ChooseModeButtons.enabled && !ui.StartButtons.enabled && ui.gameModeTitle.gameObject.activeSelf);
        // Backing out of mode choice must pop its entry; otherwise the vault check below would see
        // three entries instead of 0, 2.
        click("ModeBackBtn");
        click("VaultBtn");
        Assert.True(ui.VaultButtons.enabled && !ui.StartButtons.enabled && ui.vaultTitle.gameObject.activeSelf);
        Assert.Equal(new[] { 0, 2 }, stack);
        // Each of the three link buttons must open exactly one URL, which is counted through
        // Application.openedUrls.
        foreach (string b in new[] { "MoreGamesBtn", "TwitterBtn", "FacebookBtn" }) click(b);
        Assert.Equal(3, Application.openedUrls.Count);
        click("CreditsBtn");
        click("MarketBtn");
        Assert.True(ui.CreditsMenu.enabled && ui.MarketMenu.enabled);
    }

    [Theory]
    [InlineData(1, WarcherGame.STORY_MODE)]
    [InlineData(2, WarcherGame.ARCADE_MODE)]
    [InlineData(3, WarcherGame.BOSS_RUSH_MODE)]
    [InlineData(4, WarcherGame.BALLOONS_MODE)]
    [InlineData(9, WarcherGame.ARCADE_MODE)]
    public void StartGameSetsTheModeAndLoadsSelection(int type, int mode)
    {
        // Seeding arcade first means the type 9 row passes whether StartGame sets arcade or leaves
        // the mode alone; rows 1 to 4 prove that those types overwrite it.
        menu(() => WarcherGame.currentMode = WarcherGame.ARCADE_MODE);
        ui.StartGame(type);
        Play.wait(0.1f);
        Assert.Equal(mode, WarcherGame.currentMode);
        Assert.Equal("CharacterSelection", Engine.activeScene);
    }

    [Fact]
    public void LeaveDialogQuitsOnlyOnYes()
    {
        menu();
        // Escape on the bare main menu opens the leave dialog, a second escape closes it, and a
        // third opens it again for the No button.
        Play.run("key escape");
        Assert.True(ui.LeaveMenu.enabled);
        Play.run("key escape");
        Assert.False(ui.LeaveMenu.enabled);
        Play.run("key escape");
        click("LeaveNoBtn");
        Assert.False(ui.LeaveMenu.enabled || Application.quitRequested);
        Assert.Equal(new[] { 0 }, stack);
        // Yes is fired with the dialog already closed, so the quit comes from the button's
        // listener alone and not from the dialog being open.
        click("LeaveYesBtn");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TutorialIsOnForANewPlayerAndSavedWhereCheckTutoReads()
    {
        // A fresh menu load writes Tutorial as 1. The settings toggle and the menu's tutoToggle
        // share that preference, so turning one off saves 0 and the other shows off after a
        // reload.
        menu();
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.True(ui.tutoToggle.isOn);
        Play.run("set SettingsWarcher.tutorialT.isOn false");
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
        Engine.LoadSceneNow("MenuScene");
        Play.wait(0.1f);
        Assert.False(ui.tutoToggle.isOn);
    }

    [Theory]
    [InlineData(0, true, null)]
    [InlineData(-25, true, null)]
    [InlineData(-1, false, "23:00:00")]
    [InlineData(-23, false, "01:00:00")]
    public void DailyButtonOpensADayAfterTheLastBalloonsDay(int hoursAgo, bool open, string left)
    {
        // Row 0 leaves LastDate unset, which counts as open, as does a date 25 hours back. At 1
        // hour back the button is closed with 23:00:00 left; at 23 hours back, with 01:00:00 left.
        menu(() => { if (hoursAgo != 0) PlayerPrefs.SetString("LastDate", DateTime.Now.AddHours(hoursAgo).ToString()); });
        Assert.Equal(open, ui.dailyButton.interactable);
        // After the two-second wait the countdown has run down by roughly that much: for the
        // 1-hour row the label reads about 22:59:58, a 2-second gap inside the allowed 1 to 4
        // seconds.
        Play.wait(2);
        if (open) Assert.Equal(text("BalloonMode.Title"), ui.buttonText.text);
        else Assert.InRange((TimeSpan.Parse(left) - TimeSpan.Parse(ui.buttonText.text)).TotalSeconds, 1, 4);
    }

    [Theory]
    [InlineData("StartBtn", "ChooseModeButtons")]
    [InlineData("VaultBtn", "VaultButtons")]
    [InlineData("StoriesBtn", "StoriesCanvas")]
    [InlineData("SoundTestBtn", "SoundTestCanvas")]
    [InlineData("SettingsBtn", "SettingsCanvas")]
    public void EscapeClosesTheOpenScreenAndPopsOneEntry(string button, string canvas)
    {
        menu();
        // The canvas is looked up before the click, so its GameObject must already be findable
        // while the canvas is disabled.
        Canvas c = GameObject.Find(canvas).GetComponent<Canvas>();
        click(button);
        Assert.True(c.enabled && stack.Count == 2);
        Play.run("key escape");
        Assert.True(!c.enabled && ui.StartButtons.enabled);
        Assert.Equal(new[] { 0 }, stack);
    }

    [Fact]
    public void EscapeAnswersPromotionRatingAndSignIn()
    {
        // Escape closes the newest entry first: the promotion, then the rating prompt. Dismissing
        // the rating prompt this way also resets PLAY_TIMES to 0.
        returning(5);
        Assert.Equal(new[] { 0, 9, 7 }, stack);
        Play.run("key escape");
        Assert.False(PromotionManager.Instance.canvas.enabled);
        Play.run("key escape");
        Assert.False(Play.get<RateThisGame>().rateCanvas.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt(DataManager.PLAY_TIMES));
        // The sign-in entry is pushed by hand. Escaping it saves the don't-show flag and pops it,
        // leaving only the main menu.
        MainMenuBackSys.Instance.addMenu(MainMenuBackSys.GOOGLE_LOGIN);
        Play.run("key escape");
        Assert.Equal(1, PlayerPrefs.GetInt(DataManager.DONT_SHOW_LOGIN_POPUP));
        Assert.Equal(new[] { 0 }, stack);
    }

    [Theory]
    [InlineData("musicT", "musicText", "Music")]
    [InlineData("sfxT", "sfxText", "SFX")]
    [InlineData("tutorialT", "tutoText", "Tutorial")]
    [InlineData("scrBttnT", "scrBttnText", "ScreenButtonsOn")]
    [InlineData("notificationsT", "notifText", "Notifications")]
    [InlineData("scanlinesT", "scanlinesText", "Scanlines")]
    [InlineData("hapticToggle", "hapticText", "Haptic")]
    public void EachSettingIsSavedLabelledAndShownAgain(string toggle, string label, string key)
    {
        // Spanish is seeded so the on/off label can be checked against the literal Sí and No.
        menu(() => PlayerPrefs.SetInt("Language", WarcherGame.SPANISH));
        Toggle t() { return (Toggle)field(toggle); }
        string shown() { return ((Text)field(label)).text; }
        click("SettingsBtn");
        // Flipping the current value tests one direction per run. The same saved value must come
        // back on reopening the panel and after a full reload.
        bool now = !t().isOn;
        Play.run("set SettingsWarcher." + toggle + ".isOn " + now);
        Assert.Equal(now ? 1 : 0, PlayerPrefs.GetInt(key));
        Assert.Equal(now ? "Sí" : "No", shown());
        // A second press of the settings button closes the panel rather than reopening it.
        click("SettingsBtn");
        Assert.False(ui.SettingsCanvas.enabled);
        click("SettingsBtn");
        Assert.Equal(now, t().isOn);
        Engine.LoadSceneNow("MenuScene");
        Play.wait(0.1f);
        click("SettingsBtn");
        Assert.Equal(now, t().isOn);
        Assert.Equal(now ? "Sí" : "No", shown());
    }

    [Fact]
    public void PromotionShowsThePriceAndAnUnpaidBuyGrantsNothing()
    {
        returning();
        Canvas promo = PromotionManager.Instance.canvas;
        Assert.True(promo.enabled);
        // The returning entry counts one promotion display and shows the listed price.
        Assert.Contains("PromoPrice: $0.99", Play.screen());
        Assert.Equal(1, PlayerPrefs.GetInt(DataManager.SHOW_PROMO_TIMES));
        // No paid product id is set, so the purchase does not complete: the sum of both rewards
        // stays 0 and the promotion stays open.
        click("PromoBuyBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("Knight") + PlayerPrefs.GetInt(DataManager.SOUL_POINTS));
        Assert.True(promo.enabled);
        click("PromoExitBtn");
        Assert.False(promo.enabled);
        Assert.Equal(new[] { 0 }, stack);
    }

    [Theory]
    [InlineData(0, 0, false, true)]
    [InlineData(0, 2, false, true)]
    [InlineData(0, 3, false, false)]
    [InlineData(1, 0, false, false)]
    [InlineData(0, 0, true, false)]
    public void PromotionRules(int dontShow, int times, bool shownThisRun, bool shown)
    {
        // The rows show that the don't-show flag blocks the promotion, that a count of 3 blocks it
        // while 2 still allows it, and that the same-run flag blocks it as well.
        menu(() => { PlayerPrefs.SetInt(DataManager.DONT_SHOW_PROMO, dontShow); PlayerPrefs.SetInt(DataManager.SHOW_PROMO_TIMES, times); });
        WarcherGame.promoShown = shownThisRun;
        PromotionManager.Instance.showPromotion();
        Assert.Equal(shown, PromotionManager.Instance.canvas.enabled);
        // A shown promotion adds one to the saved count and pushes one entry on top of the main
        // menu; a blocked one changes neither.
        Assert.Equal(shown ? times + 1 : times, PlayerPrefs.GetInt(DataManager.SHOW_PROMO_TIMES));
        Assert.Equal(shown ? 2 : 1, stack.Count);
    }

    [Fact]
    public void PaidPromotionUnlocksOnceAndNeverShowsAgain()
    {
        returning();
        // This id makes the next purchase complete, so the buy below succeeds.
        UnityPurchasing.testPaidProductId = "newbuyerpromo1";
        // The second buy must not grant again. Soul points end at 1500 rather than 3000, and the
        // promotion has already closed.
        click("PromoBuyBtn");
        click("PromoBuyBtn");
        // With 0/1 flags the bitwise AND is 1 only when both unlocks are saved; Knight 1 with
        // BossRushMode 0 would give 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Knight") & PlayerPrefs.GetInt("BossRushMode"));
        Assert.Equal(1500, PlayerPrefs.GetInt(DataManager.SOUL_POINTS));
        Assert.Contains("SoulPoints: 1500 SP", Play.screen());
        Assert.True(GameObject.Find("BossRushBtn").GetComponent<Button>().interactable);
        Assert.False(PromotionManager.Instance.canvas.enabled);
        Assert.Equal(new[] { 0 }, stack);
        // Clearing the same-run flag leaves only the saved purchase to keep the promotion from
        // showing again.
        WarcherGame.promoShown = false;
        PromotionManager.Instance.showPromotion();
        Assert.False(PromotionManager.Instance.canvas.enabled);
    }

    [Theory]
    [InlineData("MainStory", "MainStory")]
    [InlineData("Archer", "ArcherStory")]
    [InlineData("Wizard", "WizardStory")]
    [InlineData("Kina", "KinaStory")]
    [InlineData("Fairy", "FairyStory")]
    [InlineData("Seller", "SellerStory")]
    [InlineData("Witch", "WitchStory")]
    public void PickedStoryIsNamedAndRead(string key, string id)
    {
        // The story's id is saved as 1 before the load, which makes its button interactable.
        menu(() => PlayerPrefs.SetInt(id, 1));
        click("StoriesBtn");
        Assert.True(GameObject.Find(id).GetComponent<Button>().interactable);
        click(id);
        Assert.Equal(GameObject.Find(id).transform.position, StoriesMenu.Instance.cursor.transform.position);
        // The selection label wraps the book title in double quotes.
        Assert.Equal("\"" + text("MM.Stories.BookTitle." + key) + "\"", StoriesMenu.Instance.currStorySelText.text);
        click("ReadBtn");
        Play.wait(0.1f);
        Assert.Contains("TitleText: " + text("Story." + key + ".Title") + "\nStoryText: " + text("Story." + key + ".Text"), Play.screen());
        // The sprite name is the key with a lowercase first letter plus Sprt: MainStory gives
        // mainStorySprt and Kina gives kinaSprt.
        Assert.Equal(char.ToLower(key[0]) + key.Substring(1) + "Sprt", StoriesManager.Instance.charImg.overrideSprite.name);
    }

    [Fact]
    public void ReadIsCountedAndExitReturnsToTheVaultWithThePopup()
    {
        menu();
        // On a new player's profile the archer story starts locked.
        Assert.False(GameObject.Find("ArcherStory").GetComponent<Button>().interactable);
        click("VaultBtn");
        click("StoriesBtn");
        // WizardStory is locked here, and after exiting and reopening the selection shown is
        // MainStory.
        click("WizardStory");
        click("StoriesExitBtn");
        click("StoriesBtn");
        Assert.Contains("StorySelected: \"" + text("MM.Stories.BookTitle.MainStory") + "\"", Play.screen());
        click("ReadBtn");
        string read = AchievementManager.ACH_READ;
        // The read achievement is still 0 at 1.3 s after Read and becomes 1 by 1.6 s.
        Play.wait(1.3f);
        Assert.Equal(0, PlayerPrefs.GetInt(read));
        Play.wait(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt(read));
        Assert.Contains("TitleText: " + text("Story.MainStory.Title"), Play.screen());
        // Leaving a story reloads the menu with the vault and the stories popup reopened, and the
        // stack is rebuilt as 0, 2, 3.
        Play.run("key escape", "wait 0.1");
        Assert.Equal("MenuScene", Engine.activeScene);
        Assert.True(ui.VaultButtons.enabled && StoriesMenu.Instance.popupCanvas.enabled);
        Assert.Equal(new[] { 0, 2, 3 }, stack);
        // Closing the popup pops its entry and the next escape pops the vault, which brings back
        // the start buttons.
        click("StoriesExitBtn");
        Play.run("key escape");
        Assert.True(ui.StartButtons.enabled);
        Assert.Equal(new[] { 0 }, stack);
        Assert.Empty(Engine.errors);
    }
}
