// HUD, combo, life and tower, boss rush timer, balloons, debug.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WarcherGame;

public class HudTests
{
    /// <summary>
    /// Unlike the other helpers, this one does not wait after loading. `more` runs inside the setup
    /// callback, so preferences and static values are in place before the level starts.
    /// </summary>
    static void level(int mode = STORY_MODE, System.Action more = null)
    {
        Play.scene("Level", () => { currentMode = mode; more?.Invoke(); });
    }

    /// <summary>
    /// Gives `n` × 100 XP, one call per hundred, so each call can finish a level.
    /// </summary>
    static void xp(int n) { for (int i = 0; i < n; i++) Play.call("LvLManager.increaseXp", "100"); }

    /// <summary>
    /// Counts the lit toggles, which are the life pips or tower blocks shown on screen.
    /// </summary>
    static int lit(IEnumerable<Toggle> t) { return t.Count(x => x.isOn); }

    [Fact]
    public void LevelStartSetsUpTheHud()
    {
        // The scanline preference is stored before the scene loads, so the level enables scanlines
        // at startup.
        level(STORY_MODE, () => PlayerPrefs.SetInt(DataManager.Scanlines, 1));
        LevelManager lm = LevelManager.Instance;
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(lm.scanlines.activeSelf);
        Assert.Equal(1, DataManager.Instance.getData(DataManager.PLAYER_FIRST_TIME));
        Assert.False(lm.resultScr.enabled || lm.gameOverText.enabled || lm.gameOverButtons.enabled || lm.bossEndTx.enabled);
        Assert.Equal(20, LuckManager.Instance.getLuck());
        Assert.Equal("ScreenFadeOut", ScreenFade.screenFade.GetComponent<Animator>().currentState);
        // Labels are read after one second. The score is padded to seven digits and the gold to
        // four.
        Play.wait(1);
        string s = Play.screen();
        Assert.Contains("ScoreLabel: 0000000\nGoldLabel: 0000", s);
        Assert.Contains("LevelLabel: Level 01", s);
        Assert.DoesNotContain("BossRush", s);
        Assert.False(DailyManager.Instance.timeObj.activeSelf);
        // `Engine.errors` stays empty, so starting the level logs no errors.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ScoreAndGoldPadAndCap()
    {
        level();
        // 42 shows as 0000042. Adding 9999990 would make 10000032, which is capped at 9999999.
        Play.run("call ScoreManager.increaseScore 42");
        Assert.Contains("ScoreLabel: 0000042", Play.screen());
        Play.run("call ScoreManager.increaseScore 9999990");
        Assert.Contains("ScoreLabel: 9999999", Play.screen());
        // Earning 42 and spending 2 shows 0040, while the lifetime total stays at 42 because
        // spending does not lower it.
        Play.run("call GoldManager.addGold 42", "call GoldManager.removeGold 2");
        Assert.Contains("GoldLabel: 0040", Play.screen());
        Assert.Equal(42, GoldManager.goldEarnedTotal);
    }

    [Fact]
    public void XpLevelsUpAndCallsTheBossEveryTenthLevel()
    {
        level(STORY_MODE, () => PlayerPrefs.SetInt("Language", SPANISH));
        // 95 + 20 = 115 XP lifts the hero to level 2 with 0 XP, so the extra 15 are dropped.
        Play.run("call LvLManager.increaseXp 95", "call LvLManager.increaseXp 20");
        Assert.Equal(2, LvLManager.currentLvL);
        Assert.Equal(0, LvLManager.currentXP);
        // Five more levels give level 7, shown as "Nivel 07" in Spanish. Three more reach level
        // 10, the boss level, and two more give level 12, which still needs 100 XP.
        xp(5);
        Assert.Contains("LevelLabel: Nivel 07", Play.screen());
        Assert.False(LevelManager.Instance.BossTime());
        xp(3);
        Assert.True(LevelManager.Instance.BossTime());
        xp(2);
        Assert.Contains("LevelLabel: Nivel 12", Play.screen());
        Assert.Equal(100, LvLManager.Instance.getNextLvlExp());
    }

    /// <summary>
    /// With 100 XP, Arcade goes up to level 2 and then needs 103. Boss Rush and Balloons stay at
    /// level 1 needing 100. The level label only appears once the level is above 1.
    /// </summary>
    [Theory]
    [InlineData(ARCADE_MODE, 2, 103, "Wave 01")]
    [InlineData(BOSS_RUSH_MODE, 1, 100, "Boss 01")]
    [InlineData(BALLOONS_MODE, 1, 100, "Stage 01")]
    public void XpAndStageLabelByMode(int mode, int lvl, int next, string stage)
    {
        level(mode);
        xp(1);
        Play.wait(0.1f);
        Assert.Equal(lvl, LvLManager.currentLvL);
        Assert.Equal(next, LvLManager.Instance.getNextLvlExp());
        Assert.Contains("StageLabel: " + stage, Play.screen());
        Assert.Equal(lvl > 1, Play.screen().Contains("LevelLabel"));
    }

    /// <summary>
    /// A counter that is never reset gives every created enemy a unique name across tests, so a
    /// contact string names exactly one object.
    /// </summary>
    static int foes;

    /// <summary>A fresh walker of the level's prefab under a name of its own, so a contact reaches it.</summary>
    static string enemy()
    {
        GameObject e = Object.Instantiate(Engine.Objects().First(g => g.name == "Enemy"));
        e.name = "Foe" + foes++;
        return e.name;
    }

    /// <summary>
    /// Each kill is a fresh enemy hit by an arrow.
    /// </summary>
    static void kill(int n) { for (int i = 0; i < n; i++) Play.run($"collide {enemy()} Arrow"); }

    [Fact]
    public void KillsRaiseComboXpAndGoldLeaveLootAndTheComboDrains()
    {
        level();
        // Luck is set to 100 so every kill leaves loot.
        LuckManager.Instance.setLuck(100);
        kill(2);
        // Two kills show no multiplier. The third shows "x3!", 15 gold, a combo count of 59.4 and
        // 30 XP.
        Assert.DoesNotContain("ComboMultiplier", Play.screen());
        kill(1);
        Assert.Contains("ComboMultiplier: x3!", Play.screen());
        Assert.Contains("GoldLabel: 0015", Play.screen());
        Assert.Equal((59.4f, 30), ((float)System.Math.Round(ComboManager.ComboCount, 3), LvLManager.currentXP));
        // Loot is counted as the active children of the drop pool, one per kill.
        GameObject[] loot = Engine.Objects().Where(g => g.activeSelf && g.transform.parent == DropPool.Instance.transform).ToArray();
        Assert.Equal(3, loot.Length);
        // Landing a drop on the ground adds to the score.
        Play.run($"collide {loot[0].name} Ground");
        Assert.True(ScoreManager.Score > 0);
        // The combo does not drain while the shop is open or while the game is paused.
        float held = ComboManager.ComboCount;
        IngameShop shop = Play.get<IngameShop>();
        shop.isShopOpen = true;
        Play.wait(0.5f);
        shop.isShopOpen = false;
        PauseManager.isGamePaused = true;
        Play.wait(0.5f);
        Assert.Equal(held, ComboManager.ComboCount);
        // 18 more kills make 21 in all, and `carryValues` then stores 200 as the combo achievement
        // value.
        kill(18);
        Play.call("AchievementManager.carryValues");
        Assert.Equal(200, DataManager.Instance.getData(AchievementManager.ACH_COMBO));
    }

    [Fact]
    public void ComboLevelsUpDropsBackAndBossPinsThree()
    {
        level();
        ComboManager c = ComboManager.Instance;
        PopupMessage p = PopupMessage.popupMsg;
        // A combo of 100 reaches level 2, shows its popup and sets the slider to 129.8. Adding 80
        // more does not change the level at once.
        Play.run("call ComboManager.increseCombo 100", "wait 0.02");
        Assert.Equal(2, c.comboLevel);
        Assert.True(p.comboLvl2.gameObject.activeSelf);
        Assert.Equal(129.8f, c.comboSliderB.value, 3);
        Play.run("call ComboManager.increseCombo 80", "wait 0.02");
        Assert.Equal(2, c.comboLevel);
        // With draining blocked, the level rises to 3 within 1.5 seconds and the level 2 popup
        // gives way to the level 3 one.
        c.blockDecrease = true;
        Play.wait(1.5f);
        Assert.Equal(3, c.comboLevel);
        Assert.True(p.comboLvl3.gameObject.activeSelf && !p.comboLvl2.gameObject.activeSelf);
        c.blockDecrease = false;
        // Unblocked, 0.02 seconds drains exactly 0.3 from the count.
        float before = ComboManager.ComboCount;
        Play.wait(0.02f);
        Assert.Equal(before - 0.3f, ComboManager.ComboCount, 3);
        // At zero the level drops to 1 and both the multiplier and the slider read zero.
        ComboManager.ComboCount = 0;
        Play.wait(0.02f);
        Assert.Equal(1, c.comboLevel);
        Assert.Equal(0, c.comboMultiplier + c.comboSliderB.value);
        // A boss fight pins the combo at level 3 with the slider at 200, and only a reset brings
        // it back to level 1.
        c.isBossFight = true;
        Play.wait(0.5f);
        Assert.Equal(3, c.comboLevel);
        Assert.Equal(200, c.comboSliderB.value);
        Play.run("call ComboManager.resetCombo", "wait 0.02");
        Assert.Equal(1, c.comboLevel);
    }

    /// <summary>
    /// Luck bands: below 50 gives 0, from 50 to below 100 gives 30, and 100 or more gives 50. The
    /// cases sit on each side of both edges.
    /// </summary>
    [Theory]
    [InlineData(49.9f, 0)]
    [InlineData(50f, 30)]
    [InlineData(99.9f, 30)]
    [InlineData(100f, 50)]
    public void ComboLuckBands(float count, int luck)
    {
        level();
        ComboManager.ComboCount = count;
        ComboManager.Instance.checkLuck();
        Assert.Equal(luck, ComboManager.Instance.comboLuckMultiplier);
    }

    [Fact]
    public void LevelStartFillsTheTowerThenTheLife()
    {
        // The tower fills before the life: at 2 seconds 7 blocks and no life, at 3.6 seconds all
        // 15 blocks and 3 life, at 4.1 seconds all 5 life.
        level();
        List<Toggle> r = ResistManager.Instance.blockList, l = LifeManager.lifeMngr.lifeList;
        Play.wait(2);
        Assert.Equal((7, 0), (lit(r), lit(l)));
        Play.wait(1.6f);
        Assert.Equal((15, 3), (lit(r), lit(l)));
        Play.wait(0.5f);
        Assert.Equal(5, lit(l));
    }

    /// <summary>
    /// After the 4.5-second fill, an enemy at the hero costs one life and one at the tower costs
    /// one block. Immunity protects the hero only, while a boss presentation or the immortal
    /// setting protects both.
    /// </summary>
    [Theory]
    [InlineData("", 4, 14)]
    [InlineData("immune", 5, 14)]
    [InlineData("boss", 5, 15)]
    [InlineData("immortal", 5, 15)]
    public void EnemyAtTheHeroOrTowerDamagesUnlessGuarded(string guard, int life, int tower)
    {
        level();
        Play.wait(4.5f);
        Play.get<Hero>().isImmune = guard == "immune";
        Coronya.Instance.isPresentingBoss = guard == "boss";
        TestConfigLoader.testConf.heroImmortal = guard == "immortal";
        string atHero = enemy(), atTower = enemy();
        // Only the enemy that reached the tower counts as escaped and is removed. The one at the
        // hero is still in the scene.
        Play.run($"collide {atHero} Hero", $"collide {atTower} Tower");
        Assert.Equal((life, life, tower), (LifeManager.life, lit(LifeManager.lifeMngr.lifeList), ResistManager.res));
        Assert.Equal((1, true, false), (EnemyCreator.EnemiesEscaped, GameObject.Find(atHero) != null, GameObject.Find(atTower) != null));
    }

    /// <summary>
    /// `LIFE_MAX` is forced to 3 before start, yet the level sets it per hero and mode (archer 5,
    /// wizard 4, knight 7). Life carried into a later level is kept, and zero carried life refills
    /// to the maximum.
    /// </summary>
    [Theory]
    [InlineData(ARCHER, STORY_MODE, 1, 2, 5)]
    [InlineData(WIZARD, STORY_MODE, 1, 2, 4)]
    [InlineData(KNIGHT, ARCADE_MODE, 3, 2, 7)]
    [InlineData(ARCHER, BALLOONS_MODE, 3, 2, 5)]
    [InlineData(ARCHER, STORY_MODE, 3, 2, 2)]
    [InlineData(WIZARD, STORY_MODE, 3, 0, 4)]
    public void LifeMaximumByHeroModeAndLevel(int hero, int mode, int lvl, int carried, int life)
    {
        level(mode, () => { characterSelected = hero; currentLevel = lvl; LifeManager.life = carried; LifeManager.LIFE_MAX = 3; });
        Play.wait(4.5f);
        // Life is read after the 4.5-second fill, when the pips match the number.
        Assert.Equal((life, life), (LifeManager.life, lit(LifeManager.lifeMngr.lifeList)));
    }

    [Fact]
    public void TowerDamageLooksHealAndFullLife()
    {
        level();
        Tower t = Tower.tower;
        SpriteRenderer face = t.GetComponent<SpriteRenderer>();
        Play.wait(4.5f);
        // Expected tower sprite at each remaining resistance after a hit: 14, 12, 8, 4 and 0.
        var looks = new Dictionary<int, Sprite> { { 14, t.dmgSprite1 }, { 12, t.dmgSprite2 }, { 8, t.dmgSprite3 }, { 4, t.dmgSprite4 }, { 0, t.dmgSprite5 } };
        // The tower starts at 15, so after the hit in each pass the resistance equals `res`.
        for (int res = 14; res >= 0; res--)
        {
            Play.call("ResistManager.damageTower", "1");
            if (looks.ContainsKey(res)) Assert.Same(looks[res], face.sprite);
        }
        // Four heals from zero give 4 blocks and the matching damage sprite.
        for (int i = 0; i < 4; i++) Play.call("ResistManager.healTower");
        Assert.Equal(4, lit(ResistManager.Instance.blockList));
        Assert.Same(t.dmgSprite4, face.sprite);
        // Three losses from 5 life leave 2, and one gain makes 3.
        for (int i = 0; i < 3; i++) Play.call("LifeManager.decreaseLife");
        Play.call("LifeManager.increceLife");
        Assert.Equal(3, lit(LifeManager.lifeMngr.lifeList));
        // A gain after full life stays at 5, so life cannot exceed its maximum.
        Play.run("call LifeManager.giveFullLife", "call LifeManager.increceLife");
        Assert.Equal((5, 5), (LifeManager.life, lit(LifeManager.lifeMngr.lifeList)));
    }

    [Fact]
    public void BossRushTimerRunsAndCarriesWholeSeconds()
    {
        level(BOSS_RUSH_MODE);
        // After 2.5 seconds the timer reads 00:02, and no record is shown yet.
        Play.wait(2.5f);
        Assert.Contains("BossRushTimeLabel: 00:02:", Play.screen());
        Assert.Contains("BossRushRecordLabel: --:--:--", Play.screen());
        // Only whole seconds are carried: 2.5 seconds saves as 2. A next level starting from 65
        // seconds shows 01:05.
        Play.call("BossRushTime.saveTimeNextLevel");
        Assert.Equal(2, bossRushTime);
        level(BOSS_RUSH_MODE, () => { currentLevel = 2; bossRushTime = 65; });
        Play.wait(0.1f);
        Assert.Contains("BossRushTimeLabel: 01:05:", Play.screen());
    }

    /// <summary>
    /// A stored record of 10 is beaten by the 2-second run and 1 is kept. A stored 0 counts as no
    /// record and is replaced.
    /// </summary>
    [Theory]
    [InlineData(10, true)]
    [InlineData(1, false)]
    [InlineData(0, true)]
    public void RunEndKeepsTheBetterTime(int recordSec, bool better)
    {
        level(BOSS_RUSH_MODE, () => { currentLevel = 8; PlayerPrefs.SetInt(DataManager.BOSH_RUSH_SEC, recordSec); });
        // Signing in the local user allows a score report, and the list is cleared so only this
        // run's report is counted.
        Social.localUser.Authenticate(null);
        Social.reportedScores.Clear();
        Play.run("wait 2.5", "call PauseManager.levelEnd", "wait 0.02");
        Assert.Equal(better ? 2 : recordSec, DataManager.Instance.getData(DataManager.BOSH_RUSH_SEC));
        Assert.Equal(better, Social.reportedScores.Count == 1);
        if (!better) return;
        // The reported value brackets 250 for a run of about 2.5 seconds. A new best updates the
        // record label, and the best-time label fades in within 5 seconds.
        Assert.InRange(Social.reportedScores.Values.Single()[0], 240, 260);
        Assert.Contains("BossRushRecordLabel: 00:02:", Play.screen());
        Assert.Equal(0, BossRushTime.Instance.bestTimeLabel.color.a);
        Play.wait(5);
        Assert.True(BossRushTime.Instance.bestTimeLabel.color.a > 0);
    }

    [Fact]
    public void BalloonsCountdownStartsWithTheLevelAndEndsIt()
    {
        // Balloons mode starts a one-hour countdown with control blocked.
        level(BALLOONS_MODE);
        Play.wait(0.5f);
        Assert.Contains("DailyTimeLabel: 01:00:00", Play.screen());
        Assert.True(LevelManager.Instance.isControlBlocked);
        // Setting the timer to 65.5 frees control within a second, and no final countdown shows
        // above 5 seconds.
        DailyManager.Instance.timer = 65.5f;
        Play.wait(1);
        Assert.False(LevelManager.Instance.isControlBlocked);
        Assert.DoesNotContain("CountDown", Play.screen());
        // From 5.5 seconds the "CountDown: 5" label shows, and "LastDate" is only written when the
        // time runs out.
        DailyManager.Instance.timer = 5.5f;
        Play.wait(0.2f);
        Assert.Contains("CountDown: 5", Play.screen());
        Assert.False(PlayerPrefs.HasKey("LastDate"));
        // At zero the balloons run ends and control is blocked again.
        Play.wait(6.5f);
        Assert.Contains("DailyTimeLabel: 00:00:00", Play.screen());
        Assert.True(PauseManager.pauseMngr.isBalloonsEnd && LevelManager.Instance.isControlBlocked);
        Assert.True(PlayerPrefs.HasKey("LastDate"));
    }

    [Fact]
    public void DebugReadoutAndLogOnlyWithTheTestConfig()
    {
        // Debug output stays off until the test config enables it and `showDebug` is called.
        level();
        Play.wait(0.5f);
        Assert.DoesNotContain("Debug", Play.screen());
        TestConfigLoader.testConf.showDebug = true;
        Play.run("call LvLManager.increaseXp 30", "call DebugLogUI.showDebug", "wait 1");
        Utils.DebugLog("hello");
        string s = Play.screen();
        // XP 30 against 100 needed, and luck at its 20 percent start, are the values set above.
        // "hello" is the log line.
        foreach (string line in new[] { "Time: 1.0", "Luck: 20%", "Hero XP: 30", "XP needed: 100", "Enemies killed: 0", "Enemies spawned:", "Gold spent: 0", "hello" })
            Assert.Contains(line, s);
        // Clearing the log removes earlier lines. After hiding, new log lines are not shown.
        Play.run("call DebugLogUI.clearLog");
        Assert.DoesNotContain("hello", Play.screen());
        Play.run("call DebugLogUI.hideDebug");
        Utils.DebugLog("bye");
        Assert.DoesNotContain("bye", Play.screen());
    }
}
