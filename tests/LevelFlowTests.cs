// J16 pause and leave, J12 in-game back key, J17 game over and results, J18 level flow, J6/J7 in the level.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelFlowTests
{
    static PauseManager pm => PauseManager.pauseMngr;
    static IngameBackSys back => IngameBackSys.Instance;
    static AudioSource music => MusicManager.musicMngr.currentLevelMusic;

    static void level(int mode = WarcherGame.STORY_MODE, Action before = null)
    {
        Play.scene("Level", () => { WarcherGame.currentMode = mode; PlayerPrefs.SetInt("Tutorial", 0); before?.Invoke(); });
        Play.wait(4);
    }

    static string text(string code, string key)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".txt");
        return File.ReadLines(file).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    [Fact]
    public void PauseButtonStopsTimeDucksMusicAndContinueRestores()
    {
        level();
        Play.run("touch 640 615");
        Assert.False(PauseManager.isGamePaused);
        Play.wait(0.2f);
        Assert.True(PauseManager.isGamePaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("PauseTitle: Paused", Play.screen());
        Assert.Equal(0.15f, music.volume);
        Play.call("PauseManager.ShowSettings");
        Assert.True(pm.SettingsCanvas.enabled);
        Play.call("PauseManager.CloseSettings");
        Assert.False(pm.SettingsCanvas.enabled);
        Play.call("PauseManager.ClosePauseMenu");
        Play.wait(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, music.volume);
        Assert.DoesNotContain("PauseTitle", Play.screen());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PauseInBossTimeDucksOnlyTheBossTrack()
    {
        level();
        LevelManager.Instance.setBossTime(true);
        pm.showPauseMnu();
        Assert.Equal(0.15f, MusicManager.musicMngr.bossLevelMusic.volume);
        Assert.Equal(1f, music.volume);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void AppGoingToBackgroundPausesOnlyWhileTheButtonShows(bool dialogOn, bool pauses)
    {
        level();
        LevelManager.Instance.isDialogOn = dialogOn;
        Play.wait(0.1f);
        Play.call("PauseManager.OnApplicationPause", "true");
        Play.wait(0.2f);
        Assert.Equal(pauses, PauseManager.isGamePaused);
        Assert.Equal(pauses ? IngameBackSys.PAUSE : IngameBackSys.NO_MENU, back.getCurrentMenu());
    }

    [Theory]
    [InlineData(1, "CharacterSelection")]
    [InlineData(2, "MenuScene")]
    public void LeavePopupResetsTheRunThenLoads(int option, string scene)
    {
        level();
        ScoreManager.Score = 500; GoldManager.Gold = 40; LvLManager.currentXP = 9; LifeManager.life = 1; ResistManager.res = 4;
        WarcherGame.currentLevel = 3; IngameShop.currentUpgradeLevel_2 = 3; WarcherGame.currentArrowId = WarcherGame.ARROW_DEFA + 1;
        pm.showLeavePopup(option);
        Assert.Contains("LeaveText: " + text("en-US", "MM.Leave.Title"), Play.screen());
        pm.leavePopup();
        Play.wait(0.1f);
        Assert.Equal(scene, Engine.activeScene);
        Assert.Equal(option == 1, PauseManager.isLevelRetry);
        Assert.Equal((0, 0, 0, 1, 15, 1), (ScoreManager.Score, GoldManager.Gold, LvLManager.currentXP, WarcherGame.currentLevel, ResistManager.res, IngameShop.currentUpgradeLevel_2));
        Assert.Equal(LifeManager.LIFE_MAX, LifeManager.life);
        Assert.Equal(WarcherGame.ARROW_DEFA, WarcherGame.currentArrowId);
    }

    [Fact]
    public void EscapeSkipsTutorialThenOpensAndClosesPauseSettingsAndLeave()
    {
        Play.scene("Level");
        Play.wait(2);
        Assert.True(Tutorial.tut.isTutoActive);
        Play.run("key escape", "wait 0.2");
        Assert.False(Tutorial.tut.isTutoActive);
        Assert.False(PauseManager.isGamePaused);
        Play.run("key escape", "wait 0.2");
        Assert.True(PauseManager.isGamePaused);
        pm.ShowSettings(); back.addMenu(IngameBackSys.SETTINGS);
        Play.run("key escape");
        Assert.False(pm.SettingsCanvas.enabled);
        pm.showLeavePopup(2); back.addMenu(IngameBackSys.LEAVE_GAME);
        Play.run("key escape");
        Assert.False(pm.leavePopupCanvas.enabled);
        Assert.True(PauseManager.isGamePaused);
        Play.run("key escape", "wait 0.1");
        Assert.False(PauseManager.isGamePaused);
        Assert.Equal(new[] { IngameBackSys.NO_MENU }, back.menuStack);
    }

    [Fact]
    public void EscapeIgnoresRetryTutorialAndHiddenButtonButClosesTheShop()
    {
        level();
        LevelManager.Instance.isDialogOn = true;
        Play.run("wait 0.1", "key escape", "wait 0.2");
        Assert.False(PauseManager.isGamePaused);
        LevelManager.Instance.isDialogOn = false;
        foreach (int entry in new[] { IngameBackSys.RETRY_MENU, IngameBackSys.TUTO, IngameBackSys.TUTO_SS })
        {
            back.addMenu(entry);
            Play.run("key escape");
            Assert.Equal(entry, back.getCurrentMenu());
            back.popMenu();
        }
        IngameShop shop = Play.get<IngameShop>();
        shop.OpenIngameShop();
        Play.run("key escape");
        Assert.False(shop.isShopOpen);
        Assert.Equal(IngameBackSys.NO_MENU, back.getCurrentMenu());
    }

    [Fact]
    public void LevelManagerBackActsOnTheRecordedMenu()
    {
        level();
        LevelManager.Instance.onBackPressed();
        Play.wait(0.2f);
        Assert.True(PauseManager.isGamePaused);
        pm.ShowSettings();
        LevelManager.Instance.onBackPressed();
        Assert.False(pm.SettingsCanvas.enabled);
        pm.showLeavePopup(1);
        LevelManager.Instance.onBackPressed();
        Assert.False(pm.leavePopupCanvas.enabled);
        LevelManager.Instance.onBackPressed();
        Play.wait(0.1f);
        Assert.False(PauseManager.isGamePaused);
    }

    [Fact]
    public void HeroLostOffersReviveAndAFinishedAdRevives()
    {
        level();
        LifeManager.life = 0;
        Play.wait(0.1f);
        Assert.False(music.isPlaying);
        Assert.Contains("GameOverDesc: " + text("en-US", "Ingame.HeroDefeated"), Play.screen());
        Assert.False(pm.gameOverTitle.enabled);
        Play.wait(4.1f);
        AdvertisementManager ads = AdvertisementManager.Instance;
        Assert.True(ads.adDialog.enabled);
        Assert.Equal(IngameBackSys.REVIVE, back.getCurrentMenu());
        Play.wait(0.6f);
        ads.dialogResponce(true);
        Play.wait(4);
        Assert.Equal(LifeManager.LIFE_MAX, LifeManager.life);
        Assert.False(Play.get<Hero>().isReviving);
        Assert.False(Coronya.Instance.GetComponent<SpriteRenderer>().enabled);
        Assert.True(music.isPlaying);
        Assert.False(pm.resultScr.enabled);
        Assert.Equal(IngameBackSys.NO_MENU, back.getCurrentMenu());
    }

    [Theory]
    [InlineData("no")]
    [InlineData("escape")]
    [InlineData("skipped")]
    public void DeclinedOrSkippedReviveGoesToResults(string answer)
    {
        level();
        Advertisement.nextResult = ShowResult.Skipped;
        LifeManager.life = 0;
        Play.wait(4.8f);
        if (answer == "escape") Play.run("key escape");
        else AdvertisementManager.Instance.dialogResponce(answer == "skipped");
        Play.wait(0.1f);
        Assert.True(pm.resultScr.enabled);
        Assert.Equal(0, LifeManager.life);
    }

    [Fact]
    public void TowerLostShowsTitleAndGoesToResultsWithoutOffer()
    {
        level();
        ResistManager.res = 0;
        Play.wait(0.1f);
        Assert.True(pm.gameOverTitle.enabled);
        Assert.Contains("GameOverDesc: " + text("en-US", "Ingame.TowerDestroyed"), Play.screen());
        Play.wait(4.1f);
        Assert.True(pm.resultScr.enabled);
        Assert.False(AdvertisementManager.Instance.adDialog.enabled);
    }

    // Score 1000, nothing else: (100 * 0.45 * 1.0 * 1.5 → 68) * 0.55 → 37 SP; final score 1000 + 45 * 2.3 → 1104.
    [Theory]
    [InlineData(false, 10, 0, 47, 1104)]
    [InlineData(true, 10, 2000, 84, 2000)]
    [InlineData(false, 99990, 1500, 99999, 1500)]
    public void ResultsRevealStepByStepAndStoreSoulPointsAndBestScore(bool doubled, int savedSp, int best, int sp, int bestAfter)
    {
        level(before: () => { PlayerPrefs.SetInt(DataManager.SOUL_POINTS, savedSp); PlayerPrefs.SetInt("BestScore", best); });
        WarcherGame.isDoubleSpActive = doubled;
        EnemyCreator.SpawnEnemies = false;
        ScoreManager.Score = 1000;
        ResistManager.res = 0;
        Play.wait(4.15f);
        Assert.Equal("1000", pm.scoreLabel1.text);
        Assert.Equal("", pm.scoreLabel2.text ?? "");
        pm.skipResultScreen();
        Assert.True(pm.resultScr.enabled);
        Play.wait(2.1f);
        Assert.Equal(doubled ? "74" : "37", pm.scoreLabel6.text);
        Assert.False(WarcherGame.isDoubleSpActive);
        Assert.Equal(sp, DataManager.Instance.getData(DataManager.SOUL_POINTS));
        Assert.Equal(bestAfter, DataManager.Instance.getBestScore());
        Play.run("key escape");
        Assert.False(pm.resultScr.enabled);
        Assert.True(pm.gameOverButtons.enabled);
        Assert.True(pm.retryButton.interactable);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 0)]
    public void BalloonsEndHasNoRetryAndSchedulesOneReminderWhenNotificationsOn(int notifications, int reminders)
    {
        level(WarcherGame.BALLOONS_MODE, () => PlayerPrefs.SetInt(DataManager.Notifications, notifications));
        DailyManager.Instance.timer = 0.2f;
        Play.wait(3.2f);
        Play.run("key escape");
        Assert.True(pm.gameOverButtons.enabled);
        Assert.False(pm.retryButton.interactable);
        Play.wait(10);
        Assert.Equal(reminders, AndroidNotificationManager.Instance.scheduled.Count);
    }

    [Fact]
    public void ArcadeResultsSaveTheWave()
    {
        level(WarcherGame.ARCADE_MODE);
        ResistManager.res = 0;
        Play.wait(4.2f);
        Assert.Equal(EnemyCreator.enCrt.getWaveCount(), DataManager.Instance.getData(DataManager.MAX_WAVE));
    }

    [Fact]
    public void SurvivedLevelGoesThroughCoronyaToTheNextLevel()
    {
        level();
        ScoreManager.Score = 700; GoldManager.Gold = 30; LifeManager.life = 2; LvLManager.currentXP = 9;
        LevelManager.Instance.showDropChest();
        Play.wait(1.6f);
        Assert.False(LevelManager.Instance.bossEndTx.enabled);
        Play.wait(0.2f);
        Assert.Contains("BossEndLabel: " + text("en-US", "Ingame.TowerProtected"), Play.screen());
        LevelManager.Instance.showTowerDefendedTx();
        Play.wait(5.1f);
        Assert.True(Coronya.Instance.isGoingToNextLvl);
        Play.wait(3);
        Assert.Equal("Level", Engine.activeScene);
        Assert.Equal(2, WarcherGame.currentLevel);
        Assert.Equal((0, 700, 30, 2), (LvLManager.currentXP, ScoreManager.Score, GoldManager.Gold, LifeManager.life));
        Assert.Contains("LevelNameText: " + text("en-US", "LevelName.Maroke"), Play.screen());
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(1, false, 4.2f, "Level")]
    [InlineData(8, false, 0.8f, "Level")]
    [InlineData(8, true, 10f, "Credits")]
    public void LostOrFinalLevelShowsResults(int lvl, bool saghot, float after, string scene)
    {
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
        pm.showPauseMnu();
        pm.ShowSettings();
        string[] codes = { "es", "pt-BR", "fr-FR", "de-DE", "zh-CHS", "zh-CHT", "en-US" };
        for (int i = 0; i < codes.Length; i++)
        {
            Play.call("SettingsWarcher.changeLang");
            Assert.Equal(i == 6 ? 1 : i + 2, PlayerPrefs.GetInt("Language"));
            string screen = Play.screen();
            foreach (string key in new[] { "Ingame.PauseMenu.Title", "Ingame.TopBar.Score", "MM.Settings.Music", "ResultScreen.Score" })
                Assert.Equal(text(codes[i], key), LanguageManager().GetTextValue(key));
            Assert.Contains("ScoreTitle: " + text(codes[i], "Ingame.TopBar.Score"), screen);
            Assert.Contains("MusicOnOff: " + text(codes[i], "MM.Settings.On_Bttn"), screen);
            Assert.Equal(text(codes[i], "ResultScreen.Score"), LocalizationIngame.Instance.score.text);
        }
        Play.call("SettingsWarcher.changeLang");
        WarcherGame.currentLanguage = WarcherGame.ENGLISH;
        Engine.LoadSceneNow("Level");
        Play.wait(0.1f);
        Assert.Contains("TowerTitle: " + text("es", "Ingame.TopBar.Tower"), Play.screen());
    }

    static SmartLocalization.LanguageManager LanguageManager() => SmartLocalization.LanguageManager.Instance;

    [Fact]
    public void MusicTurnedOnWhilePausedPlaysDucked()
    {
        level(before: () => PlayerPrefs.SetInt("Music", 0));
        Assert.Equal(0f, music.volume);
        Play.run("touch 640 615", "wait 0.2");
        pm.ShowSettings();
        Play.run("set SettingsWarcher.musicT.isOn true");
        Assert.Equal(0.15f, music.volume);
        Assert.True(music.isPlaying);
        Assert.Equal(1, DataManager.Instance.getMusicState());
        pm.ClosePauseMenu();
        Assert.Equal(1f, music.volume);
    }
}
