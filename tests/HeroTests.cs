// On-screen controls, heroes, enemies and pickups, in the Level scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Looks up a scene object by its exact name. `First` throws when no object matches, so a
    /// renamed object makes the test stop at this lookup.
    /// </summary>
    static GameObject obj(string n) => Engine.Objects().First(g => g.name == n);
    /// <summary>
    /// Copies the named object so the test acts on a fresh instance instead of the scene's own.
    /// Unity gives the copy a "(Clone)" suffix, which is why callers read `e.name` rather than the
    /// prefab name.
    /// </summary>
    static GameObject clone(string n) => UnityEngine.Object.Instantiate(obj(n));
    static GUITexture gui(string n) => obj(n).GetComponent<GUITexture>();
    static Rigidbody2D body(string n) => obj(n).GetComponent<Rigidbody2D>();
    /// <summary>
    /// Takes the object itself rather than a name, because clones and tagged arrows have names the
    /// test does not know in advance.
    /// </summary>
    static Vector2 v(GameObject g) => g.GetComponent<Rigidbody2D>().velocity;
    static bool shown(string n) => obj(n).GetComponent<SpriteRenderer>().enabled;
    static string state(string n) => obj(n).GetComponent<Animator>().currentState;
    /// <summary>
    /// Only objects active in the hierarchy count, so disabled arrows or spells waiting in a pool
    /// are ignored. Callers that index `[1]` or call `Last()` depend on the order
    /// `Engine.Objects()` returns.
    /// </summary>
    static GameObject[] tagged(string t) => Engine.Objects().Where(g => g.tag == t && g.activeInHierarchy).ToArray();
    /// <summary>
    /// Hero and mode are set in the scene callback so they are in place before the level starts.
    /// After a 2-second settle, spawning is switched off so the only enemies present are the ones
    /// the test creates.
    /// </summary>
    static void level(int hero = WarcherGame.ARCHER, int mode = WarcherGame.STORY_MODE)
    {
        Play.scene("Level", () => { WarcherGame.characterSelected = hero; WarcherGame.currentMode = mode; });
        Play.wait(2);
        EnemyCreator.SpawnEnemies = false;
    }
    /// <summary>
    /// Both sides are rounded to two decimals so float noise from the scale factor cannot fail an
    /// exact comparison.
    /// </summary>
    static void rect(string n, params float[] v)
    {
        Rect r = gui(n).pixelInset;
        Assert.Equal(v.Select(x => Math.Round(x, 2)), new[] { r.x, r.y, r.width, r.height }.Select(x => Math.Round(x, 2)));
    }

    [Theory]
    [InlineData(1280, 720)]
    [InlineData(1920, 1080)]
    public void ControlsAreLaidOutFromTheScreenSize(int w, int h)
    {
        Play.scene("Level", () => { Screen.width = w; Screen.height = h; });
        // `s` scales from a 480-pixel-high reference. At 1280x720, s = 1.5 and y = 360 - 120 =
        // 240, so guiBows sits at x = 1280 - 150 = 1130, y = 240 - 240/7 ≈ 205.71. `h / 2` is
        // integer division, which is exact for these even heights.
        float s = h / 480f, y = h / 2 - 80 * s;
        rect("guiPause", w / 2f - 20 * s, h - 88 * s, 40 * s, 40 * s);
        rect("guiCtrlArDown", 0, 16 * s, 64 * s, 64 * s);
        rect("guiCtrlArUp", 0, 80 * s, 64 * s, 64 * s);
        rect("guiBows", w - 100 * s, y - y / 7, 100 * s, 160 * s);
        // At 720 high, the soul strike button's y is 720 - 115.2 × 1.5 = 547.2, near the top edge.
        rect("guiSoulStrk", 0, h - 115.2f * s, 64 * s, 64 * s);
    }

    [Fact]
    public void KeysAndTouchesMoveTheHeroAimAndShoot()
    {
        level();
        // The up key gives an upward velocity. The down control below reverses it and is tinted
        // white while held.
        Play.run("key up");
        Assert.True(body("Hero").velocity.y > 0);
        Play.run("press 40 60");
        Assert.True(body("Hero").velocity.y < 0);
        Assert.Equal(Color.white, gui("guiCtrlArDown").color);
        // The down press is released first so the next press lands on the bow column by itself.
        Play.run("release", "press 1200 420");
        Assert.Equal(Color.white, gui("guiBows1").color);
        // The first touch in the bow column fires one arrow whose upward speed follows the touch
        // height.
        Play.run("release", "touch 1200 230");
        Assert.True(v(tagged("Arrow").Single()).y > 0);
        // After half a second a shot is possible again. Of the two touches that follow, only one
        // adds an arrow, it flies downward, and the count stays at two.
        Play.run("wait 0.5", "touch 1200 230", "touch 700 230");
        Assert.True(v(tagged("Arrow")[1]).y < 0);
        Assert.Equal(2, tagged("Arrow").Length);
    }

    /// <summary>
    /// Each case blocks input a different way: a soul strike, a touch on the pause button, or the
    /// hero's death. The 0.2-second wait lets the block take hold before the movement, shooting and
    /// control inputs arrive.
    /// </summary>
    [Theory]
    [InlineData("call Archer.activateSoulStrike")]
    [InlineData("touch 640 610")]
    [InlineData("set LifeManager.life 0")]
    public void ControlsDoNothingWhileBlockedPausedOrOver(string cause)
    {
        level();
        Play.run(cause, "wait 0.2", "key up", "touch 1200 300", "press 40 150");
        // Velocity must be exactly zero, the up control must stay untinted, and no arrow may
        // exist, so every input path is checked at once.
        Assert.Equal(0, body("Hero").velocity.y);
        Assert.NotEqual(Color.white, gui("guiCtrlArUp").color);
        Assert.Empty(tagged("Arrow"));
    }

    [Fact]
    public void SoulStrikeButtonTakesOnePressPerHold()
    {
        level();
        // One press uses up the ready state.
        Play.run("call SoulStrikeBtn.setReady true", "press 40 590");
        Assert.False(SoulStrikeBtn.strkBtn.isReady);
        // Making the button ready again while the finger stays down must not trigger it, because a
        // hold counts as one press.
        Play.run("call SoulStrikeBtn.setReady true", "wait 0.2");
        Assert.True(SoulStrikeBtn.strkBtn.isReady);
        // Only after a release does a new press use up the ready state again.
        Play.run("release", "press 40 590");
        Assert.False(SoulStrikeBtn.strkBtn.isReady);
    }

    [Fact]
    public void ScreenButtonsSettingShowsOrHidesTheControls()
    {
        level();
        string[] controls = { "guiCtrlArUp", "guiBows", "guiBows3" };
        Play.run("set SettingsWarcher.scrBttnT.isOn true");
        Assert.All(controls, n => Assert.True(gui(n).enabled));
        // With the screen buttons hidden, a touch on the left side still raises the hero, so touch
        // movement does not depend on the visible controls.
        Play.run("set SettingsWarcher.scrBttnT.isOn false", "touch 40 150");
        Assert.All(controls, n => Assert.False(gui(n).enabled));
        Assert.True(body("Hero").velocity.y > 0);
    }

    [Fact]
    public void ArcherShootsOncePerAimAndComboRaisesForce()
    {
        level();
        // Each shot waits out the delay, aims once and attacks twice, then reads the horizontal
        // speed of the newest arrow.
        Func<float> shot = () => { Play.run("wait 0.5", "call Archer.prepareAttack", "call Archer.attack", "call Archer.attack"); return v(tagged("Arrow").Last()).x; };
        // The attack before any aim has no effect. The aim then enters `archerAttack1` and shows
        // the `ArrowsPos` marker.
        Play.run("call Archer.attack", "call Archer.prepareAttack");
        Assert.Equal("archerAttack1", state("Hero"));
        Assert.True(shown("ArrowsPos"));
        // This attack fires the first arrow, and the following aim leaves the marker hidden.
        Play.run("call Archer.attack", "call Archer.prepareAttack");
        Assert.False(shown("ArrowsPos"));
        float normal = shot();
        // Two arrows in all: one from the attack above and one from `shot`, whose second attack
        // adds none.
        Assert.Equal(2, tagged("Arrow").Length);
        // A combo of 100 raises arrow force by more than 30 percent. After a reset the force comes
        // back to the earlier value within three decimals.
        Play.run("call ComboManager.increseCombo 100", "wait 0.1");
        Assert.True(shot() > normal * 1.3f);
        Play.run("call ComboManager.resetCombo", "wait 0.1");
        Assert.Equal(normal, shot(), 3);
    }

    [Fact]
    public void WizardCastsFromTheShootColumnOncePerDelayAndComboChangesHisJump()
    {
        // The spell id is set after the level loads and before the first cast, so the cast uses
        // the tornado.
        level(WarcherGame.WIZARD);
        WarcherGame.currentSpellId = WarcherGame.SPELL_TORNADO;
        Play.run("touch 1200 326");
        Assert.Equal("MagicAttackTornado", state("MagicAtkSpark"));
        GameObject spell = tagged("Spell").Single();
        // The spell starts at `MagicSource` and moves straight right at 4 units per second.
        Assert.Equal(obj("MagicSource").transform.position, spell.transform.position);
        Assert.Equal(new Vector2(4f, 0f), v(spell));
        // Another touch 0.2 seconds later casts nothing. The Jump button 0.4 seconds after the
        // first cast adds a second spell, and no arrows ever appear for the wizard.
        Play.run("wait 0.2", "touch 1200 326");
        Assert.Single(tagged("Spell"));
        Play.run("wait 0.2", "key button:Jump");
        Assert.Equal(2, tagged("Spell").Length);
        Assert.Empty(tagged("Arrow"));
        // At a combo of 100 the jump uses gravity scale 3.5 and a launch speed of 1230 × 0.02 =
        // 24.6. After a reset it is 1050 × 0.02 = 21.
        Play.run("call ComboManager.increseCombo 100", "wait 0.1", "key up");
        Assert.Equal(3.5f, body("Hero").gravityScale);
        Assert.Equal(1230 * 0.02f, body("Hero").velocity.y, 3);
        Play.run("call ComboManager.resetCombo", "wait 0.1", "key up");
        Assert.Equal(1050 * 0.02f, body("Hero").velocity.y, 3);
    }

    [Theory]
    [InlineData(WarcherGame.ARCHER, "archerSoulStrike", "archerDefeated", "archerDeath1")]
    [InlineData(WarcherGame.WIZARD, "wizardSoulStrike1", "wizardDefeated1", "wizardDead1")]
    public void SoulStrikeDefeatAndDeathReachTheHero(int hero, string strike, string defeated, string dead)
    {
        level(hero);
        // Maps the hero constant to the type name the call strings use.
        string type = hero == WarcherGame.ARCHER ? "Archer" : "Wizard";
        Play.call(type + ".activateSoulStrike");
        // The soul strike blocks control for as long as it runs, and deactivating it lifts the
        // block.
        Assert.True(LevelManager.Instance.isControlBlocked);
        Assert.Equal(strike, state("Hero"));
        Play.call(type + ".deactivateSoulStrike");
        Assert.False(LevelManager.Instance.isControlBlocked);
        // Tower resistance at zero gives the defeated animation, and life at zero gives the death
        // animation. `setDead false` returns to an idle state whose name ends in `Idle1`.
        Play.run("set ResistManager.res 0", "wait 0.1");
        Assert.Equal(defeated, state("Hero"));
        Play.run("set LifeManager.life 0", "wait 0.1");
        Assert.Equal(dead, state("Hero"));
        Play.call("Hero.setDead", "false");
        Assert.EndsWith("Idle1", state("Hero"));
    }

    [Fact]
    public void ArcherCapeFollowsHimAndSkinIsReplaced()
    {
        level();
        // Cape 2 is `CapeB`. During the soul strike it is drawn behind the hero at order -1, and
        // the game-over cape moves it in front at order 1.
        Play.run("call ArcherCapes.setActiveCape 2", "call Archer.activateSoulStrike");
        Assert.True(obj("CapeB").activeSelf);
        Assert.Equal(-1, obj("CapeB").GetComponent<SpriteRenderer>().sortingOrder);
        Play.run("call Archer.deactivateSoulStrike", "call Archer.setCapeGameOver 1");
        Assert.Equal(1, obj("CapeB").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("capeGameOver1", state("CapeB"));
        // `changeSkin` swaps the hero's sprite to one from the `archerSpr2` texture.
        Play.call("Archer.changeSkin");
        Assert.Equal("archerSpr2", obj("Hero").GetComponent<SpriteRenderer>().sprite.texture.name);
    }

    [Theory]
    [InlineData("Enemy", -3f, 0f)]
    [InlineData("EnemyBitRunner", -4.5f, -4.5f)]
    public void EnemyWalksAndDiesWhenAnAttackHitsIt(string prefab, float walk, float dying)
    {
        // The plain enemy walks at -3 and stops its horizontal motion while dying. The runner
        // keeps -4.5 in both states.
        level();
        GameObject e = clone(prefab);
        // Touching the hero neither kills nor slows the enemy.
        Play.run("wait 0.1", $"collide {e.name} Hero");
        Assert.Equal(walk, v(e).x);
        // An arrow and then a spell hit the same enemy, but only one kill is counted, so a dying
        // enemy cannot be killed twice.
        Play.run($"collide {e.name} Arrow", $"collide {e.name} Spell");
        Assert.Equal(1, EnemyCreator.EnemiesKilled);
        Assert.Equal(dying, v(e).x);
        // Landing on the ground stops the body completely. The enemy deactivates itself within 1.5
        // seconds.
        Play.run($"collide {e.name} Ground");
        Assert.Equal(Vector2.zero, v(e));
        Play.wait(1.5f);
        Assert.False(e.activeSelf);
    }

    [Fact]
    public void EnemiesStopForShopOrAdAndFleeOnceAfterTheBoss()
    {
        level();
        GameObject e = clone("Jumper");
        // Both the shop and the ad option freeze the walker, and clearing each flag restores its
        // -3 walk.
        foreach (string flag in new[] { "IngameShop.isShopOpen", "AdvertisementManager.isAdOptionActive" })
        {
            Play.run($"set {flag} true", "wait 0.1");
            Assert.Equal(0f, v(e).x);
            Play.run($"set {flag} false", "wait 0.1");
            Assert.Equal(-3f, v(e).x);
        }
        // After the boss falls, the walker turns around: speed +4.2 and x scale -1. One
        // `changeDirection` call sends it back at -4.2.
        Play.run("set LevelManager.isBossDefeated true", "wait 0.5");
        Assert.Equal(4.2f, v(e).x, 3);
        Assert.Equal(-1f, e.transform.localScale.x);
        Play.run("call Advance.changeDirection", "wait 0.1");
        Assert.Equal(-4.2f, v(e).x, 3);
    }

    [Theory]
    [InlineData("DropScore")]
    [InlineData("DropTreasure")]
    public void DropScoresItsItemOnceAndIsReused(string name)
    {
        level();
        GameObject d = obj(name);
        // Three rounds on the same object show that a deactivated drop works again when
        // re-enabled.
        for (int i = 0; i < 3; i++)
        {
            int before = ScoreManager.Score;
            Vector2 was = v(d);
            d.SetActive(true);
            // When enabled, the drop is thrown so that the change in horizontal speed, taken by
            // size, plus the rise in vertical speed is 2.8, whichever side it goes.
            Assert.Equal(2.8f, Math.Abs(v(d).x - was.x) + v(d).y - was.y, 3);
            var label = d.transform.Find("ValueLabel").GetComponent<SpriteRenderer>();
            Assert.False(label.enabled);
            var box = d.GetComponent<BoxCollider2D>();
            // The collider's top edge, offset plus half the height, must sit at 0.34375.
            Assert.Equal(0.34375f, box.offset.y + box.size.y / 2, 4);
            Play.run($"collide {name} Ground", $"collide {name} Hero");
            // The item field name comes from the sprite name with "Sprt" or "Spr" removed and
            // "Value" added, so a sprite "xSpr" maps to the field `xValue`. The score gain must
            // equal that field's value.
            string item = d.GetComponent<SpriteRenderer>().sprite.name.Replace("Sprt", "").Replace("Spr", "") + "Value";
            // Looks up the component whose type name matches the object's name, so each drop kind
            // reads its own fields.
            Component drop = d.GetComponent(name);
            Assert.Equal(drop.GetType().GetField(item).GetValue(drop), ScoreManager.Score - before);
            Assert.True(label.enabled);
            // After landing and touching the hero, the value label shows and the drop is gone
            // within half a second, ready for the next round.
            Play.wait(0.5f);
            Assert.False(d.activeSelf);
        }
    }

    [Fact]
    public void BalloonBurstsOnlyWhenAnAttackHitsIt()
    {
        level(mode: WarcherGame.BALLOONS_MODE);
        BalloonDrop b = Play.get<BalloonDrop>();
        // Hitting the ground and waiting 2 seconds leaves the balloon whole. An arrow bursts it,
        // and it deactivates within 2 seconds.
        Play.run("collide Balloon Ground", "wait 2");
        Assert.False(b.ballonsHit);
        Assert.True(b.gameObject.activeSelf);
        Play.run("collide Balloon Arrow");
        Assert.True(b.ballonsHit);
        Play.wait(2);
        Assert.False(b.gameObject.activeSelf);
    }

    [Fact]
    public void EffectsPlayAndEnd()
    {
        level();
        obj("LightningDrop").SetActive(true);
        obj("EnergyExplosion").SetActive(true);
        // `LightningDrop` starts at height 4.3 when enabled.
        Assert.Equal(4.3f, obj("LightningDrop").transform.position.y);
        Play.call("Hero.LvLUp");
        Assert.True(shown("LevelUpBackground"));
        // The up key removes the level-up background. The particles spawned for the level-up sit
        // 0.1 above the hero.
        Play.run("key up", "wait 0.1");
        Assert.Equal(obj("Hero").transform.position.y + 0.1f, obj("LvlUpParticles(Clone)").transform.position.y, 3);
        Assert.False(shown("LevelUpBackground"));
        var arrow = obj("NextDialogArrow").GetComponent<UnityEngine.UI.Image>();
        // The dialog arrow's visibility and the seller's vertical speed are recorded here. After
        // 0.6 seconds the arrow has toggled and the speed has flipped sign.
        bool on = arrow.enabled;
        float up = body("Seller").velocity.y;
        Play.wait(0.6f);
        Assert.Equal(-up, body("Seller").velocity.y);
        Assert.NotEqual(on, arrow.enabled);
        // By then the level-up particles are destroyed and both one-shot effects have switched
        // themselves off.
        Assert.DoesNotContain(Engine.Objects(), g => g.name == "LvlUpParticles(Clone)");
        Assert.False(obj("LightningDrop").activeSelf);
        Assert.False(obj("EnergyExplosion").activeSelf);
    }

    [Fact]
    public void MagicDoorActsPerKind()
    {
        level();
        // Two clones of the same door, with the second flagged as the `isOtyleaDoor` kind, so the
        // same messages can be compared per kind.
        GameObject coronya = clone("MagicDoor"), otylea = clone("MagicDoor");
        otylea.GetComponent<MagicDoor>().isOtyleaDoor = true;
        coronya.SendMessage("teleportHero");
        otylea.SendMessage("summonHero");
        // Teleporting through the first door and summoning at the Otylea door leaves the hero at
        // zero scale. Teleporting at the Otylea door hides Otylea, and summoning at the first door
        // restores full scale.
        Assert.Equal(Vector3.zero, obj("Hero").transform.localScale);
        otylea.SendMessage("teleportHero");
        Assert.False(obj("Otylea").activeSelf);
        coronya.SendMessage("summonHero");
        Assert.Equal(Vector3.one, obj("Hero").transform.localScale);
    }
}
