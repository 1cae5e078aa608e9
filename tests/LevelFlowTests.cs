// Pause, in-game back key, game over, level flow, settings and language in the level.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelFlowTests
{
    /// <summary>
    /// These properties look up the current instance on every access, so after a scene reload they
    /// point at the new objects.
    /// </summary>
    static PauseManager pm => PauseManager.pauseMngr;
    static IngameBackSys back => IngameBackSys.Instance;
    static AudioSource music => MusicManager.musicMngr.currentLevelMusic;

    /// <summary>
    /// Sets "Tutorial" to 0 before the level starts and waits 4 seconds for it to settle.
    /// </summary>
    static void level(int mode = WarcherGame.STORY_MODE, Action before = null)
    {
        Play.scene("Level", () => { WarcherGame.currentMode = mode; PlayerPrefs.SetInt("Tutorial", 0); before?.Invoke(); });
        Play.wait(4);
    }

    /// <summary>
    /// Reads the localization line "key=value" for a language and returns the text after the '='.
    /// `First` throws if the key is missing.
    /// </summary>
    static string text(string code, string key) => File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources/Localization",
        code + ".txt")).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);

    [Fact]
    public void PauseButtonOrAppPauseStopsTimeAndDucksThePlayingTrack()
    {
        level();
        // The pause button does not pause at once. After 0.2 seconds time stops and the level
        // music drops to 0.15.
        Play.run("touch 640 615");
        Assert.False(PauseManager.isGamePaused);
        Play.wait(0.2f);
        Assert.Equal((true, 0f, 0.15f), (PauseManager.isGamePaused, Time.timeScale, music.volume));
        Assert.Contains("PauseTitle: Paused", Play.screen());
        pm.ClosePauseMenu();
        Play.wait(0.1f);
        Assert.Equal((1f, 1f), (Time.timeScale, music.volume));
        // In boss time, pausing the app lowers the boss track instead, records PAUSE as the
        // current menu and leaves the level music at full volume.
        LevelManager.Instance.setBossTime(true);
        Play.run("call PauseManager.OnApplicationPause true", "wait 0.2");
        Assert.Equal((true, IngameBackSys.PAUSE, 0.15f, 1f), (PauseManager.isGamePaused, back.getCurrentMenu(),
            MusicManager.musicMngr.bossLevelMusic.volume, music.volume));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(1, "CharacterSelection")]
    [InlineData(2, "MenuScene")]
    public void LeavePopupResetsTheRunThenLoads(int option, string scene)
    {
        level();
        // Dirties every run value so the reset after leaving can be seen.
        ScoreManager.Score = 500; GoldManager.Gold = 40; LvLManager.currentXP = 9; LifeManager.life = 1; ResistManager.res = 4;
        WarcherGame.currentLevel = 3; IngameShop.currentUpgradeLevel_2 = 3; WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA + 1;
        // Option 1 goes to character selection and marks a retry, and option 2 goes to the main
        // menu. Both reset the score, gold and XP to 0, the level to 1, the tower to 15, the
        // upgrade to 1, the life to its maximum and the arrow to the default.
        pm.showLeavePopup(option);
        Assert.Contains("LeaveText: " + text("en-US", "MM.Leave.Title"), Play.screen());
        pm.leavePopup();
        Play.wait(0.1f);
        Assert.Equal((scene, option == 1), (Engine.activeScene, PauseManager.isLevelRetry));
        Assert.Equal((0, 0, 0, 1, 15, 1), (ScoreManager.Score, GoldManager.Gold, LvLManager.currentXP, WarcherGame.currentLevel, ResistManager.res, IngameShop.currentUpgradeLevel_2));
        Assert.Equal((LifeManager.LIFE_MAX, WarcherGame.ARROW_DEFA), (LifeManager.life, WarcherGame.currentArrowId));
    }

    [Fact]
    public void EscapeSkipsTutorialThenOpensAndClosesPauseSettingsAndLeave()
    {
        // Loading without clearing "Tutorial" leaves the tutorial active. The first escape ends it
        // without pausing, and the second pauses.
        Play.scene("Level");
        Play.wait(4);
        Assert.True(Tutorial.tut.isTutoActive);
        Play.run("key escape", "wait 0.2");
        Assert.Equal((false, false), (Tutorial.tut.isTutoActive, PauseManager.isGamePaused));
        Play.run("key escape", "wait 0.2");
        Assert.True(PauseManager.isGamePaused);
        // The settings and leave entries are pushed by hand. Each escape closes the top one and
        // keeps the pause, and the last escape unpauses, leaving one entry on the stack.
        pm.ShowSettings(); back.addMenu(IngameBackSys.SETTINGS);
        Play.run("key escape");
        Assert.False(pm.SettingsCanvas.enabled);
        pm.showLeavePopup(2); back.addMenu(IngameBackSys.LEAVE_GAME);
        Play.run("key escape");
        Assert.Equal((false, true), (pm.leavePopupCanvas.enabled, PauseManager.isGamePaused));
        Play.run("key escape", "wait 0.1");
        Assert.Equal((false, 1), (PauseManager.isGamePaused, back.menuStack.Count));
    }

    [Fact]
    public void HiddenButtonRetryAndTutorialIgnoreBackButShopCloses()
    {
        level();
        // During a dialog, neither escape nor an app pause pauses the game, and the stack keeps
        // its single entry.
        Play.run("set LevelManager.isDialogOn true", "wait 0.1", "key escape", "call PauseManager.OnApplicationPause true", "wait 0.2");
        Assert.Equal((false, 1), (PauseManager.isGamePaused, back.menuStack.Count));
        LevelManager.Instance.isDialogOn = false;
        // Retry and both tutorial entries ignore escape and stay on top. `popMenu` removes each
        // one before the next is tried.
        foreach (int entry in new[] { IngameBackSys.RETRY_MENU, IngameBackSys.TUTO, IngameBackSys.TUTO_SS })
        {
            back.addMenu(entry);
            Play.run("key escape");
            Assert.Equal(entry, back.getCurrentMenu());
            back.popMenu();
        }
        IngameShop shop = Play.get<IngameShop>();
        // Escape closes the in-game shop and clears the back menu.
        shop.OpenIngameShop();
        Play.run("key escape");
        Assert.Equal((false, IngameBackSys.NO_MENU), (shop.isShopOpen, back.getCurrentMenu()));
    }

    [Fact]
    public void LevelManagerBackActsOnTheRecordedMenu()
    {
        // Without any pushed entries, `onBackPressed` pauses, then closes settings, then the leave
        // popup, then unpauses, in that order.
        level();
        LevelManager lm = LevelManager.Instance;
        lm.onBackPressed();
        Play.wait(0.2f);
        Assert.True(PauseManager.isGamePaused);
        pm.ShowSettings();
        lm.onBackPressed();
        Assert.False(pm.SettingsCanvas.enabled);
        pm.showLeavePopup(1);
        lm.onBackPressed();
        Assert.False(pm.leavePopupCanvas.enabled);
        lm.onBackPressed();
        Play.wait(0.1f);
        Assert.False(PauseManager.isGamePaused);
    }

    [Fact]
    public void HeroLostOffersReviveAndAFinishedAdRevives()
    {
        level();
        // On death the music stops and the tower title stays hidden, with the hero-defeated text
        // shown instead.
        LifeManager.life = 0;
        Play.wait(0.1f);
        Assert.Equal((false, false), (music.isPlaying, pm.gameOverTitle.enabled));
        Assert.Contains("GameOverDesc: " + text("en-US", "Ingame.HeroDefeated"), Play.screen());
        // About four seconds later the revive dialog opens as the current back menu. Accepting
        // brings the hero back at full life with the music on, no results and no menu.
        Play.wait(4.1f);
        AdvertisementManager ads = AdvertisementManager.Instance;
        Assert.Equal((true, IngameBackSys.REVIVE), (ads.adDialog.enabled, back.getCurrentMenu()));
        Play.wait(0.6f);
        ads.dialogResponce(true);
        Play.wait(4);
        Assert.Equal((LifeManager.LIFE_MAX, false, false, true, false, IngameBackSys.NO_MENU), (LifeManager.life,
            Play.get<Hero>().isReviving, Coronya.Instance.GetComponent<SpriteRenderer>().enabled, music.isPlaying, pm.resultScr.enabled, back.getCurrentMenu()));
    }

    [Theory]
    [InlineData("no")]
    [InlineData("escape")]
    [InlineData("skipped")]
    public void DeclinedOrSkippedReviveGoesToResults(string answer)
    {
        level();
        // The next ad is set to end as Skipped, so even an accepted ad does not revive. Declining,
        // escaping and a skipped ad all lead to results with no life.
        Advertisement.nextResult = ShowResult.Skipped;
        LifeManager.life = 0;
        Play.wait(4.8f);
        if (answer == "escape") Play.run("key escape");
        else AdvertisementManager.Instance.dialogResponce(answer == "skipped");
        Play.wait(0.1f);
        Assert.Equal((true, 0), (pm.resultScr.enabled, LifeManager.life));
    }

    [Fact]
    public void TowerLostGoesToResultsWithoutOfferAndArcadeSavesWave()
    {
        // Losing the tower shows the game-over title and tower-destroyed text. About four seconds
        // later the results appear without a revive offer, and Arcade saves the current wave as
        // its best.
        level(WarcherGame.ARCADE_MODE);
        ResistManager.res = 0;
        Play.wait(0.1f);
        Assert.True(pm.gameOverTitle.enabled);
        Assert.Contains("GameOverDesc: " + text("en-US", "Ingame.TowerDestroyed"), Play.screen());
        Play.wait(4.1f);
        Assert.Equal((true, false, EnemyCreator.enCrt.getWaveCount()), (pm.resultScr.enabled,
            AdvertisementManager.Instance.adDialog.enabled, DataManager.Instance.getData(DataManager.MAX_WAVE)));
    }

    // Score 1000, nothing else: (100 * 0.45 * 1.0 * 1.5 → 68) * 0.55 → 37 SP; final score 1000 + 45 * 2.3 → 1104.
    [Theory]
    [InlineData(false, 10, 0, 47, 1104)]
    [InlineData(true, 10, 2000, 84, 2000)]
    [InlineData(false, 99990, 1500, 99999, 1500)]
    public void ResultsRevealStepwiseAndStoreSoulPointsAndBestScore(bool doubled, int savedSp, int best, int sp, int bestAfter)
    {
        level(before: () => { PlayerPrefs.SetInt(DataManager.SOUL_POINTS, savedSp); PlayerPrefs.SetInt("BestScore", best); });
        WarcherGame.isDoubleSpActive = doubled;
        EnemyCreator.SpawnEnemies = false;
        ScoreManager.Score = 1000;
        ResistManager.res = 0;
        Play.wait(4.15f);
        // At 4.15 seconds only the first score line is revealed. Skipping shows the rest, and 2.1
        // seconds later the soul points and the final score are filled.
        Assert.Equal(("1000", ""), (pm.scoreLabel1.text, pm.scoreLabel2.text ?? ""));
        pm.skipResultScreen();
        Assert.True(pm.resultScr.enabled);
        Play.wait(2.1f);
        // Doubling shows 74 and stores 10 + 74 = 84. Stored points cap at 99999 (99990 + 37). A
        // higher best score is kept, and the double flag is cleared.
        Assert.Equal((doubled ? "74" : "37", "1104", false, sp, bestAfter), (pm.scoreLabel6.text, pm.scoreLabel7.text, WarcherGame.isDoubleSpActive,
            DataManager.Instance.getData(DataManager.SOUL_POINTS), DataManager.Instance.getBestScore()));
        // Escape closes the results and leaves the game-over buttons with retry enabled.
        Play.run("key escape");
        Assert.Equal((false, true, true), (pm.resultScr.enabled, pm.gameOverButtons.enabled, pm.retryButton.interactable));
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 0)]
    public void BalloonsEndHasNoRetryAndSchedulesOneReminderWhenNotificationsOn(int notifications, int reminders)
    {
        // The timer runs out after 0.2 seconds. After escape the buttons show but retry is
        // disabled, and one reminder is scheduled only when notifications are on.
        level(WarcherGame.BALLOONS_MODE, () => PlayerPrefs.SetInt(DataManager.Notifications, notifications));
        DailyManager.Instance.timer = 0.2f;
        Play.run("wait 3.2", "key escape");
        Assert.Equal((true, false), (pm.gameOverButtons.enabled, pm.retryButton.interactable));
        Play.wait(10);
        Assert.Equal(reminders, AndroidNotificationManager.Instance.scheduled.Count);
    }

    [Theory]
    [InlineData(WarcherGame.STORY_MODE, "Stage 02")]
    [InlineData(WarcherGame.BOSS_RUSH_MODE, "Boss 02")]
    public void BeatenBossProtectsTheTowerAndCoronyaTakesTheHeroOn(int mode, string stage)
    {
        // Starting at level 9, Story mode needs 100 XP to reach the boss level and 3.1 seconds for
        // the boss to arrive.
        level(mode, () => LvLManager.currentLvL = 9);
        ScoreManager.Score = 700; GoldManager.Gold = 30; LifeManager.life = 2;
        if (mode == WarcherGame.STORY_MODE) Play.run("call LvLManager.increaseXp 100", "wait 3.1");
        // Nine hits keep the boss fight going, and the tenth ends it.
        for (int i = 0; i < 9; i++) Play.run("collide Boss(Clone) Arrow");
        Assert.True(ComboManager.Instance.isBossFight && !LevelManager.Instance.isBossDefeated);
        // The boss-end text is still hidden 1.6 seconds after the win and shown by 1.8 seconds.
        Play.run("collide Boss(Clone) Arrow", "wait 1.6");
        Assert.False(LevelManager.Instance.bossEndTx.enabled);
        Play.wait(0.2f);
        Assert.Contains("BossEndLabel: " + text("en-US", "Ingame.TowerProtected"), Play.screen());
        // About eight seconds later the next level loads with XP cleared, score and life kept,
        // gold raised from 30 to 35, and the next stage's label and name.
        Play.wait(8.1f);
        Assert.Equal(("Level", 2, 0, 700, 35, 2), (Engine.activeScene, WarcherGame.currentLevel, LvLManager.currentXP, ScoreManager.Score, GoldManager.Gold, LifeManager.life));
        Assert.Contains("StageLabel: " + stage, Play.screen());
        Assert.Contains("LevelNameText: " + text("en-US", "LevelName.Maroke"), Play.screen());
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(1, false, 4.2f, "Level")]
    [InlineData(8, false, 0.8f, "Level")]
    [InlineData(8, true, 10f, "Credits")]
    public void LostOrFinalLevelShowsResults(int lvl, bool saghot, float after, string scene)
    {
        // Losing on level 1 shows results after 4.2 seconds. Ending level 8 with Saghot alive
        // shows results after 0.8 seconds, and with Saghot beaten the game loads the credits.
        level(before: () => WarcherGame.currentLevel = lvl);
        Play.get<Hero>().isDefeated = lvl == 1;
        LevelManager.Instance.isSaghotDefeated = saghot;
        pm.levelEnd();
        Play.wait(after);
        Assert.Equal(scene, Engine.activeScene);
        if (scene == "Level") Assert.True(pm.resultScr.enabled);
    }

    [Fact]
    public void LanguageButtonStepsOnceAndRelabelsAndIsKeptForTheNextStart()
    {
        level();
        Play.run("touch 640 615", "wait 0.2", "call PauseManager.ShowSettings");
        // Codes in the order the language button steps through them. Starting from English, each
        // call adds one, so the first gives 2 (es) and the seventh wraps back to 1 (en-US).
        string[] codes = { "es", "pt-BR", "fr-FR", "de-DE", "zh-CHS", "zh-CHT", "en-US" };
        for (int i = 0; i < codes.Length; i++)
        {
            Play.call("SettingsWarcher.changeLang");
            Assert.Equal(i == 6 ? 1 : i + 2, PlayerPrefs.GetInt("Language"));
            foreach (string l in new[] { "PauseTitle:Ingame.PauseMenu.Title", "ScoreTitle:Ingame.TopBar.Score", "Music:MM.Settings.On_Bttn" })
                Assert.Contains(l.Split(':')[0] + ": " + text(codes[i], l.Split(':')[1]), Play.screen());
            Assert.Equal(text(codes[i], "ResultScreen.Score"), LocalizationIngame.Instance.score.text);
        }
        // One more step selects Spanish. The in-memory language is set back to English before
        // reloading, so the Spanish labels after the reload show that the stored preference
        // decides the starting language.
        Play.call("SettingsWarcher.changeLang");
        WarcherGame.currentLanguage = WarcherGame.ENGLISH;
        Engine.LoadSceneNow("Level");
        Play.wait(0.1f);
        Assert.Contains("TowerTitle: " + text("es", "Ingame.TopBar.Tower"), Play.screen());
    }

    [Fact]
    public void MusicTurnedOnWhilePausedPlaysDucked()
    {
        // Music is stored as off before the level starts. Turning it on while paused starts the
        // track at the paused volume of 0.15 and stores the on state, and closing the pause
        // restores full volume.
        level(before: () => PlayerPrefs.SetInt("Music", 0));
        Play.run("touch 640 615", "wait 0.2");
        pm.ShowSettings();
        Play.run("set SettingsWarcher.musicT.isOn true");
        Assert.Equal((0.15f, true, 1), (music.volume, music.isPlaying, DataManager.Instance.getMusicState()));
        pm.ClosePauseMenu();
        Assert.Equal(1f, music.volume);
    }
}
