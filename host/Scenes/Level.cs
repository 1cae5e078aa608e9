// Scene Level: the game itself: the data, language, sound and level managers, the hero on the
// tower (archer or wizard, per WarcherGame.characterSelected), Coronya and her magic door, the
// enemy spawner with its enemy prefabs, drops, popups, shop, seller and bosses, the on-screen
// controls (GUITextures laid out at WarcherGame.scrHeight), and the canvases of LevelHud.cs.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    /// <summary>
    /// Builds the whole level scene in code, in an order that matters. The managers come first, so
    /// later steps can reach them through Kit.find and assign into them. Next come the prefab
    /// templates, the world, the spawner, the drop pool and the controls. Last come buildLevelHud
    /// and Kit.fill. If a Kit.add were moved below a Kit.find of the same type, such as the
    /// LevelManager lookup near the end, that lookup would run before the object exists.
    /// </summary>
    static void buildLevel()
    {
        // Managers the others reach from Awake: saved data and language come first.
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<SoundEffects>("SoundEffects");
        Kit.add<MusicManager>("MusicManager");
        // The MainCamera tag is what Camera.main looks for. A z of -10 puts the camera in front of
        // the sprites at z 0 and of the level-up background at z 5.
        GameObject cam = Kit.obj("Main Camera", typeof(Camera), typeof(CameraShake));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        // The uGUI buttons wired in buildLevelHud get clicks through this EventSystem.
        // buildLevelHud also looks it up to fill IngameMenuManager.eventSystem.
        Kit.add<EventSystem>("EventSystem");
        // Its Start fills the labels that ScoreManager's Start reads, so it is created before.
        Kit.add<LocalizationIngame>("LocalizationIngame");

        // LevelManager gets its pause button below and its game over, result, banner and scanlines
        // objects in buildLevelHud.
        Kit.add<LevelManager>("LevelManager");
        ScoreManager score = Kit.add<ScoreManager>("ScoreManager");
        // The score ceiling is 9,999,999, the largest seven-digit number.
        score.scoreLimit = 9999999;
        Kit.add<LuckManager>("LuckManager");
        Kit.add<LootManager>("LootManager");
        ComboManager combo = Kit.add<ComboManager>("ComboManager");
        // The second combo level decays faster than the first: 0.3 against 0.2.
        combo.decreaseSpeedLvL1 = 0.2f;
        combo.decreaseSpeedLvL2 = 0.3f;
        LifeManager life = Kit.add<LifeManager>("LifeManager");
        // Starting lives per character are archer 5, mage 4 and knight 7. All of these fit in the
        // ten Life toggles that buildLevelHud gives LifeManager.
        life.archerLife = 5;
        life.mageLife = 4;
        life.knightLife = 7;
        Kit.add<ResistManager>("ResistManager");
        PauseManager pause = Kit.add<PauseManager>("PauseManager");
        pause.delayTime = 0.1f;
        Kit.add<IngameMenuManager>("IngameMenuManager");
        Kit.add<IngameBackSys>("IngameBackSys");
        Kit.add<BossRushTime>("BossRushTime");
        DailyManager daily = Kit.add<DailyManager>("DailyManager");
        // This is the daily challenge's starting timer value. Its labels, and the countdown object
        // that starts hidden, are attached in buildLevelHud.
        daily.timer = 60f;
        Kit.add<DebugScreen>("DebugScreen");
        Kit.add<DebugLogUI>("DebugLogUI");
        Kit.add<TestConfigLoader>("TestConfigLoader");
        Kit.add<FPSDisplay>("FPSDisplay");
        SoulPointsManager sp = Kit.add<SoulPointsManager>("SoulPointsManager");
        // Levels 1 to 7 raise the soul point multiplier by 0.1 each, from 1.0 to 1.6. Level 8
        // jumps by 0.2, to 1.8. Arcade's 1.2 equals level 3.
        sp.spMultLvl1 = 1.0f;
        sp.spMultLvl2 = 1.1f;
        sp.spMultLvl3 = 1.2f;
        sp.spMultLvl4 = 1.3f;
        sp.spMultLvl5 = 1.4f;
        sp.spMultLvl6 = 1.5f;
        sp.spMultLvl7 = 1.6f;
        sp.spMultLvl8 = 1.8f;
        sp.spMultArcade = 1.2f;
        Kit.add<AchievementManager>("AchievementManager");
        Kit.add<AdvertisementManager>("AdvertisementManager");
        Kit.add<GameCenter>("GameCenter");
        Kit.add<ButtonControl>("ButtonControl");
        Kit.add<Tutorial>("Tutorial");
        Kit.add<MercenaryManager>("MercenaryManager");
        Kit.add<SoulStrike>("SoulStrike");

        // Prefabs: templates under an inactive holder, so only their copies take part.
        GameObject prefabs = Kit.obj("Prefabs");
        prefabs.SetActive(false);
        // At 0.3 of normal gravity a fired arrow sinks slowly along its flight. The spell below,
        // at 0, is not pulled down at all.
        GameObject arrow = Kit.obj("Arrow", prefabs, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        arrow.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
        GameObject spell = Kit.obj("Spell", prefabs, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(MagicAttack));
        spell.GetComponent<Rigidbody2D>().gravityScale = 0f;
        // This template is handed to the hero as lvlUpParticles further down.
        GameObject particles = Kit.obj("LvlUpParticles", prefabs, typeof(LvLUpParticles));
        // Coronya's door: its clips call the door's methods at their end.
        GameObject door = Kit.obj("MagicDoor", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(MagicDoor));
        Animator doorAnim = door.GetComponent<Animator>();
        // On the close clip, the event at 0.8 moves the hero before the one at 1.3 sends Coronya
        // off. Reordering these times would change that sequence.
        doorAnim.AddClipEvent("MagicDoorOpen", 1.0f, "summonHero");
        doorAnim.AddClipEvent("MagicDoorClose", 0.8f, "teleportHero");
        doorAnim.AddClipEvent("MagicDoorClose", 1.3f, "coronyaExit");
        // Each enemy kind carries Advance. The plain Enemy and Jumper keep Advance's own speed.
        // The runner is set to 4.5, the digger to 2 and the boss to 1.
        GameObject enemy = Kit.obj("Enemy", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Enemy), typeof(Advance));
        GameObject runner = Kit.obj("EnemyBitRunner", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EnemyBitRunner), typeof(Advance));
        runner.GetComponent<Advance>().speed = 4.5f;
        GameObject digger = Kit.obj("Digger", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Digger), typeof(Advance));
        digger.GetComponent<Advance>().speed = 2f;
        GameObject jumper = Kit.obj("Jumper", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Jumper), typeof(Advance));
        // The level's boss: a slow walker that takes ten hits.
        GameObject boss = Kit.obj("Boss", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Enemy), typeof(Advance));
        boss.GetComponent<Advance>().speed = 1f;
        // The boss is built like a plain Enemy. It is kept out of the spawner's regular list and
        // given to EnemyCreator.bossPrefab on its own.
        boss.GetComponent<Enemy>().isBoss = true;
        boss.GetComponent<Enemy>().hits = 10;
        // What a kill gives; the body stays half a second.
        foreach (GameObject e in new[] { enemy, runner, digger, jumper, boss })
        {
            // The kind-specific script is fetched through the type EnemyBase, so one loop covers
            // all five templates. GetComponent returns null when a prefab has no EnemyBase
            // component, and the next line would then throw.
            EnemyBase kind = e.GetComponent<EnemyBase>();
            kind.comboValue = 20;
            kind.xpValue = 10;
            kind.goldValue = 5;
            // All five kinds, the boss included, give the same reward: 20 combo, 10 XP and 5 gold.
            kind.deathTime = 0.5f;
        }

        // The world: ground, tower, the hero on top of it and Coronya beside him.
        GameObject ground = Kit.obj("Ground", typeof(BoxCollider2D));
        ground.tag = "Ground";
        ground.transform.position = new Vector3(0, -3.5f, 0);
        // The collider is centred at y -3.5 and is 20 by 1. It spans x -10 to 10 and its top is at
        // y -3, half a unit below the spawn point set later at y -2.5.
        ground.GetComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        GameObject tower = Kit.obj("Tower", typeof(SpriteRenderer), typeof(Tower));
        // The tower shares x -7 with the hero placed at y 1. The hero sits above the tower, and
        // its collider and gravity settle it there.
        tower.transform.position = new Vector3(-7f, -1.5f, 0);
        tower.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "tower" };

        // Only the WIZARD value takes the wizard branch. Every other character value builds the
        // archer.
        bool isWizard = WarcherGame.characterSelected == WarcherGame.WIZARD;
        GameObject hero = Kit.obj("Hero", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(Hero));
        hero.tag = "Hero";
        hero.transform.position = new Vector3(-7f, 1f, 0);
        hero.GetComponent<SpriteRenderer>().sprite = new Sprite { name = isWizard ? "wizardSpr" : "archerSpr" };
        // With 2.5 times normal gravity, the hero drops back quickly after leaving its perch.
        hero.GetComponent<Rigidbody2D>().gravityScale = 2.5f;
        // The template under the inactive Prefabs holder is passed here, not a live copy.
        hero.GetComponent<Hero>().lvlUpParticles = particles;
        // The shoot column aims through Shooter for either hero; on the wizard it hands on to Wizard.
        Shooter shooter = hero.AddComponent<Shooter>();
        if (isWizard)
        {
            // In the wizard branch, shooter.arrowPrefab is left unset. Spells come through
            // SpellsShooter and the spell template instead.
            hero.GetComponent<Animator>().defaultState = "wizardIdle1";
            hero.AddComponent<Wizard>();
            SpellsShooter spells = hero.AddComponent<SpellsShooter>();
            spells.spellPrefab = spell;
            GameObject source = Kit.obj("MagicSource", hero);
            // As a child of the hero, the magic source follows him, half a unit ahead and 0.3 up.
            // The summon point below sits behind and above him.
            source.transform.localPosition = new Vector3(0.5f, 0.3f, 0);
            Kit.obj("MagicAtkSpark", hero, typeof(SpriteRenderer), typeof(Animator));
            GameObject summonPos = Kit.obj("MiniSummonPos", hero);
            summonPos.transform.localPosition = new Vector3(-0.6f, 0.6f, 0);
        }
        else
        {
            hero.GetComponent<Animator>().defaultState = "archerIdle1";
            hero.AddComponent<Archer>();
            shooter.arrowPrefab = arrow;
            Kit.obj("ArrowsPos", hero, typeof(SpriteRenderer), typeof(ArrowsPos));
            // The three capes are children of ArcherCapes, so that script can reach them under its
            // own object.
            GameObject capes = Kit.obj("ArcherCapes", hero, typeof(ArcherCapes));
            Kit.obj("CapeA", capes, typeof(SpriteRenderer), typeof(Animator));
            Kit.obj("CapeB", capes, typeof(SpriteRenderer), typeof(Animator));
            Kit.obj("CapeC", capes, typeof(SpriteRenderer), typeof(Animator));
        }

        Coronya coronya = Kit.obj("Coronya", typeof(SpriteRenderer), typeof(Coronya)).GetComponent<Coronya>();
        // Coronya stands 1.5 units right of and half a unit above the hero's starting point.
        coronya.transform.position = new Vector3(-5.5f, 1.5f, 0);
        // She gets the door template's transform from the inactive Prefabs holder.
        coronya.magicDoor = door.transform;
        GameObject lvlUpBack = Kit.obj("LevelUpBackground", typeof(SpriteRenderer), typeof(LevelUpBackground));
        // At z 5 this background is drawn behind everything at z 0, seen from the camera at -10.
        lvlUpBack.transform.position = new Vector3(0, 0, 5);

        GameObject seller = Kit.obj("Seller", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Seller), typeof(Levitate));
        seller.transform.position = new Vector3(-3f, 3f, 0);
        // Zero gravity leaves the seller's vertical motion to Levitate: speedY 0.3 and
        // levitateSpeed 0.6.
        seller.GetComponent<Rigidbody2D>().gravityScale = 0f;
        seller.GetComponent<Levitate>().speedY = 0.3f;
        seller.GetComponent<Levitate>().levitateSpeed = 0.6f;
        GameObject shop = Kit.obj("IngameShop", typeof(IngameShop));
        // buildLevelHud finds this object through Kit.find<IngameShop> to hang the shop canvas
        // under it.
        shop.tag = "IngameShop";
        Kit.obj("Cipfried", typeof(SpriteRenderer), typeof(Cipfried));
        GameObject otylea = Kit.obj("Otylea", typeof(SpriteRenderer), typeof(Animator), typeof(BossOtylea));
        otylea.transform.position = new Vector3(6f, 0, 0);
        // Otylea starts asleep at x 6. In boss rush mode, the clip added below wakes her.
        otylea.GetComponent<Animator>().defaultState = "otyleaSleep";
        if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            // The boss rush opening clip ends by waking Otylea.
            Animator rushAnim = Kit.find<BossRushTime>().gameObject.AddComponent<Animator>();
            rushAnim.defaultState = "BossRushStart";
            rushAnim.AddClipEvent("BossRushStart", 2f, "otyleaWakeUp");
        }

        SoulCatcherManager catcher = Kit.add<SoulCatcherManager>("SoulCatcherManager");
        catcher.orbs = new GameObject[3];
        for (int i = 0; i < catcher.orbs.Length; i++)
        {
            // The orbs are named SoulCatcherOrb1 to SoulCatcherOrb3 from i + 1. Each is a tagged
            // child of the catcher.
            catcher.orbs[i] = Kit.obj("SoulCatcherOrb" + (i + 1), catcher.gameObject, typeof(SpriteRenderer), typeof(BoxCollider2D));
            catcher.orbs[i].tag = "SoulCatcherOrb";
        }

        EnemyCreator creator = Kit.add<EnemyCreator>("EnemyCreator");
        // Only the four regular kinds go into the random list. The boss template is a separate
        // field.
        creator.enemyPrefabs = new[] { enemy, runner, digger, jumper };
        creator.bossPrefab = boss;
        creator.spawnPoint = Kit.add<Transform>("SpawnPoint", creator.gameObject);
        // The spawn point is at x 9, inside the ground's right end at 10, and half a unit above
        // the ground's top.
        creator.spawnPoint.position = new Vector3(9f, -2.5f, 0);
        if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
        {
            GameObject balloon = Kit.obj("Balloon", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BalloonDrop), typeof(Levitate));
            balloon.transform.position = new Vector3(4f, 1f, 0);
            balloon.GetComponent<Rigidbody2D>().gravityScale = 0f;
            // On balloonH the event at 0.5 calls playAnim. On balloonexp the event at 0.5 calls
            // Destroy.
            balloon.GetComponent<Animator>().AddClipEvent("balloonH", 0.5f, "playAnim");
            balloon.GetComponent<Animator>().AddClipEvent("balloonexp", 0.5f, "Destroy");
            // The balloon floats a little faster than the seller: 0.4 and 0.8 against 0.3 and 0.6.
            balloon.GetComponent<Levitate>().speedY = 0.4f;
            balloon.GetComponent<Levitate>().levitateSpeed = 0.8f;
        }

        // The drop pool: pickups and effects wait switched off until something turns them on.
        GameObject pool = Kit.obj("DropPool", typeof(DropPool));
        DropScore dropScore = Kit.obj("DropScore", pool, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DropScore)).GetComponent<DropScore>();
        dropScore.valueLabel = Kit.obj("ValueLabel", dropScore.gameObject, typeof(SpriteRenderer));
        // Most fruits and sweets are worth 50. Pina and sandia are worth 100, and cake is worth
        // 2000.
        dropScore.donnaValue = 50;
        dropScore.iceValue = 50;
        dropScore.cookieValue = 50;
        dropScore.uvaValue = 50;
        dropScore.bananaValue = 50;
        dropScore.pinaValue = 100;
        dropScore.appleValue = 50;
        dropScore.sandiaValue = 100;
        dropScore.orangeValue = 50;
        dropScore.cakeValue = 2000;
        // Each template is switched off only after it is configured. Instantiate keeps the active
        // state, so the copies made below start off too.
        dropScore.gameObject.SetActive(false);
        DropTreasure treasure = Kit.obj("DropTreasure", pool, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DropTreasure)).GetComponent<DropTreasure>();
        treasure.valueLabel = Kit.obj("ValueLabel", treasure.gameObject, typeof(SpriteRenderer));
        // The twelve gem fields form four groups of a, b and c, each rising 200, 300, 500. The
        // crown, at 1000, is the largest treasure value.
        treasure.crossValue = 300;
        treasure.chaliceValue = 500;
        treasure.mirrowValue = 300;
        treasure.crownValue = 1000;
        treasure.swordValue = 500;
        treasure.ringValue = 500;
        treasure.gemRaValue = 200;
        treasure.gemRbValue = 300;
        treasure.gemRcValue = 500;
        treasure.gemGaValue = 200;
        treasure.gemGbValue = 300;
        treasure.gemGcValue = 500;
        treasure.gemPaValue = 200;
        treasure.gemPbValue = 300;
        treasure.gemPcValue = 500;
        treasure.gemBaValue = 200;
        treasure.gemBbValue = 300;
        treasure.gemBcValue = 500;
        treasure.gameObject.SetActive(false);
        // Two more of each kind, so several drops can be out at once.
        for (int i = 0; i < 2; i++)
        {
            // Two passes over two templates make four copies, leaving three of each drop kind in
            // the pool.
            foreach (Component drop in new Component[] { dropScore, treasure })
            {
                GameObject copy = Object.Instantiate(drop.gameObject);
                // The template's name replaces the "(Clone)" suffix that Instantiate adds, so
                // every copy carries the kind's own name.
                copy.name = drop.name;
                // Passing false keeps the copy's local position, rotation and scale as they are,
                // rather than its world placement.
                copy.transform.SetParent(pool.transform, false);
            }
        }
        GameObject lightning = Kit.obj("LightningDrop", pool, typeof(SpriteRenderer), typeof(Animator), typeof(LightningDrop));
        lightning.GetComponent<Animator>().defaultState = "Lightning";
        // These events end each effect: KillOnAnimationEnd half a second into Lightning, and
        // killAfterAnim 0.6 into EnergyExplosion.
        lightning.GetComponent<Animator>().AddClipEvent("Lightning", 0.5f, "KillOnAnimationEnd");
        lightning.SetActive(false);
        GameObject explosion = Kit.obj("EnergyExplosion", pool, typeof(SpriteRenderer), typeof(Animator), typeof(EnergyExplosion));
        explosion.GetComponent<Animator>().defaultState = "EnergyExplosion";
        explosion.GetComponent<Animator>().AddClipEvent("EnergyExplosion", 0.6f, "killAfterAnim");
        explosion.SetActive(false);

        // On-screen controls, drawn for the reference height WarcherGame.scrHeight (480) and
        // scaled and placed by their scripts from the screen size.
        GameObject moveButtons = Kit.obj("MoveButtons", typeof(MoveButtons));
        Kit.add<GUITexture>("guiCtrlArUp", moveButtons).pixelInset = new Rect(0, 0, 64, 64);
        Kit.add<GUITexture>("guiCtrlArDown", moveButtons).pixelInset = new Rect(0, 0, 64, 64);
        GameObject shootButton = Kit.obj("ShootButton", typeof(ShootButton));
        // The five 32-high strips add up to 160, the height of the full guiBows texture they share
        // a width of 100 with.
        Kit.add<GUITexture>("guiBows", shootButton).pixelInset = new Rect(0, 0, 100, 160);
        Kit.add<GUITexture>("guiBows1", shootButton).pixelInset = new Rect(0, 0, 100, 32);
        Kit.add<GUITexture>("guiBows2", shootButton).pixelInset = new Rect(0, 0, 100, 32);
        Kit.add<GUITexture>("guiBows3", shootButton).pixelInset = new Rect(0, 0, 100, 32);
        Kit.add<GUITexture>("guiBows4", shootButton).pixelInset = new Rect(0, 0, 100, 32);
        Kit.add<GUITexture>("guiBows5", shootButton).pixelInset = new Rect(0, 0, 100, 32);
        GameObject pauseButton = Kit.obj("PauseBtn", typeof(PauseBtn));
        Kit.add<GUITexture>("guiPause", pauseButton).pixelInset = new Rect(0, 0, 40, 40);
        GameObject strikeButton = Kit.obj("SoulStrikeBtn", typeof(SoulStrikeBtn));
        Kit.add<GUITexture>("guiSoulStrk", strikeButton).pixelInset = new Rect(0, 0, 64, 64);
        Kit.add<GUITexture>("guiSoulStrkIco", strikeButton).pixelInset = new Rect(0, 0, 40, 40);
        // The same PauseBtn goes to LevelManager, PauseManager and IngameBackSys.
        Kit.find<LevelManager>().btnPause = pauseButton.GetComponent<PauseBtn>();
        pause.btnPause = pauseButton.GetComponent<PauseBtn>();
        Kit.find<IngameBackSys>().btnPause = pauseButton.GetComponent<PauseBtn>();

        // The HUD comes after the world because buildLevelHud looks up managers and the IngameShop
        // built above. Kit.fill runs after the last object is made.
        buildLevelHud();
        Kit.fill();
    }
}
