/// <summary>
/// Game-wide constants and the state of the current run. Every value is static, so it lives
/// across scene loads; PauseManager.resetLevel puts the run values back when a run ends.
/// </summary>
public static class WarcherGame
{
	// Game modes, in the order of UIManagerScript.StartGame(1..4).
	public const int STORY_MODE     = 1;
	public const int ARCADE_MODE    = 2;
	public const int BOSS_RUSH_MODE = 3;
	public const int BALLOONS_MODE  = 4;

	// Heroes, as LifeManager switches on them.
	public const int ARCHER = 1;
	public const int WIZARD = 2;
	public const int KNIGHT = 3;

	// Languages, the codes DataManager.initLanguageData stores.
	public const int ENGLISH    = 1;
	public const int SPANISH    = 2;
	public const int PORTUGUESE = 3;
	public const int FRENCH     = 4;
	public const int GERMAN     = 5;
	public const int CHINESE    = 6;
	public const int CHINESE_TR = 7;

	// Story levels.
	public const int LEVEL_1 = 1;
	public const int LEVEL_2 = 2;
	public const int LEVEL_3 = 3;
	public const int LEVEL_4 = 4;
	public const int LEVEL_5 = 5;
	public const int LEVEL_6 = 6;
	public const int LEVEL_7 = 7;
	public const int LEVEL_8 = 8;

	public const int OUTFIT_DEF = 1;

	// Cap on the stored soul points.
	public const int MAX_SOUL_POINT = 99999;
	// How many times the first-buyer promotion may be shown.
	public const int TIMES_TO_SHOW_PROMO = 3;

	// Control types, matching the 1 (screen buttons) and 0 (touch) stored under ScrBttnOn.
	public const int BUTTON_CONTROL = 1;
	public const int TOUCH_CONTROL  = 0;

	// Weapons.
	public const int ARROW_DEFA       = 1;
	public const int SPELL_DEFA       = 1;
	public const int SPELL_DOUBLE     = 2;
	public const int SPELL_TORNADO    = 3;
	public const int SPELL_BUBBLE     = 4;
	public const int SPELL_BLACK_HOLE = 5;
	public const int SPELL_CROSS      = 6;
	public const int SPELL_WAVE       = 7;
	public const int SPELL_ENERGY     = 8;
	public const int WEAPON_DEFA      = 1;

	// Soul strike levels bought in the current run.
	public static int ARCHER_SS_LEVEL = 0;
	public static int WIZARD_SS_LEVEL = 0;
	public static int KNIGHT_SS_LEVEL = 0;

	// Current run. A new run starts at level 1 as the archer.
	public static int currentMode       = STORY_MODE;
	public static int characterSelected = ARCHER;
	public static int currentLanguage   = ENGLISH;
	public static int currentLevel      = LEVEL_1;
	public static int initLevel         = LEVEL_1;
	public static int currentMaxLevel   = LEVEL_8;

	public static int currentOutfitArcher = OUTFIT_DEF;
	public static int currentOutfitWizard = OUTFIT_DEF;
	public static int currentOutfitKnight = OUTFIT_DEF;

	public static int currentArrowId      = ARROW_DEFA;
	public static int currentSpellId      = SPELL_DEFA;
	public static int currentWeaponId     = WEAPON_DEFA;
	public static int currentCapeId       = 0;
	public static int currentMiniSummonId = 0;
	public static int currentShieldId     = 0;
	public static int currentBoss         = 0;
	public static int currentMercenary    = 0;

	public static int currentStoryToRead = 0;
	public static int currentControlType = TOUCH_CONTROL;

	// Boss rush run time in whole seconds, carried from one level to the next.
	public static int bossRushTime = 0;
	// 1 once a start level was picked on the level-select panel.
	public static int isDebugMode = 0;

	// Reference screen height the on-screen control textures are drawn for; they are scaled by
	// Screen.height / scrHeight.
	public static float scrHeight = 480f;
	// Height and vertical offset of the shoot column, set by ShootButton for aiming.
	public static float dirCtrlHeight = 0f;
	public static float dirCtrlYOff   = 0f;

	public static bool showAnimIntro           = false;
	public static bool backFromStories         = false;
	public static bool promoShown              = false;
	public static bool gameCenterReported      = false;
	public static bool isDoubleSpActive        = false;
	public static bool isLastTalkActive        = false;
	public static bool reviveAdvertisementUsed = false;
	public static bool reviveAdUsedOnce        = false;
}
