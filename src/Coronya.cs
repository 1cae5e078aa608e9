using UnityEngine;

/// <summary>
/// The fairy who brings the hero into the level and takes him to the next one. Her magic door
/// (a MagicDoor with an Animator) does the work through its clip events: "MagicDoorOpen" calls
/// MagicDoor.summonHero, "MagicDoorClose" calls MagicDoor.teleportHero and then
/// MagicDoor.coronyaExit.
/// </summary>
public class Coronya : MonoBehaviour
{
	public static Coronya Instance;

	public bool isPresentingBoss;
	public bool isGoingToNextLvl;

	public Transform magicDoor;

	[Header("Timing")]
	public float bossWarningTime = 3f;
	public float fadeTime = 1f;

	GameObject hero;
	Hero heroScript;
	Vector3 heroScale;
	SpriteRenderer sprite;

	void Awake()
	{
		Instance = this;
		sprite = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// The level starts with the hero away: Coronya opens her door where he stands and the door
	/// summons him.
	/// </summary>
	void Start()
	{
		hero = GameObject.FindWithTag("Hero");
		heroScript = hero.GetComponent<Hero>();
		heroScale = hero.transform.localScale;

		showHero(false);
		sprite.enabled = true;
		openDoor("MagicDoorOpen");
	}

	/// <summary>
	/// Coronya presents the boss, who comes once she is done. While she talks the hero and the
	/// tower take no damage and the pause button stays hidden.
	/// </summary>
	public void bossWarning()
	{
		isPresentingBoss = true;
		LevelManager.Instance.isDialogOn = true;
		sprite.enabled = true;
		Invoke("endBossWarning", bossWarningTime);
	}

	public void endBossWarning()
	{
		isPresentingBoss = false;
		LevelManager.Instance.isDialogOn = false;
		dismiss();
		EnemyCreator.enCrt.spawnBoss();
	}

	/// <summary>
	/// The level's start: the hero appears, the tower bar fills (handing on to the life fill), the
	/// enemies start coming and, in balloons mode, the countdown starts and frees the controls.
	/// A revived hero keeps Coronya beside him until his life is full
	/// (Hero.dismissCoronyaAfterRevive).
	/// </summary>
	public void summonHero()
	{
		showHero(true);

		ResistManager.Instance.getReady();
		EnemyCreator.SpawnEnemies = true;

		if(WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
		{
			DailyManager.Instance.startCounter();
			LevelManager.Instance.isControlBlocked = false;
		}

		if(!heroScript.isReviving)
		{
			dismiss();
		}
	}

	public void hideHero()
	{
		showHero(false);
	}

	/// <summary>
	/// Coronya comes back for the hero and closes her door on him; the door's clip hides him and
	/// then leads to goToNextLevelExit.
	/// </summary>
	public void goToNextLevel()
	{
		isGoingToNextLvl = true;
		sprite.enabled = true;
		openDoor("MagicDoorClose");
	}

	/// <summary>
	/// The screen fades to black, then the next level loads.
	/// </summary>
	public void goToNextLevelExit()
	{
		ScreenFade.screenFade.playFadeIn();
		Invoke("loadNextLevel", fadeTime);
	}

	public void loadNextLevel()
	{
		ScreenFade.screenFade.StartCoroutine(ScreenFade.screenFade.loadNextLevel());
	}

	/// <summary>
	/// Coronya leaves the scene.
	/// </summary>
	public void dismiss()
	{
		sprite.enabled = false;
	}

	/// <summary>
	/// The door stands over the hero, in front of him (z = -1), as the intro's doors do.
	/// </summary>
	void openDoor(string _state)
	{
		Transform _door = Instantiate(magicDoor);
		_door.position = new Vector3(hero.transform.position.x, hero.transform.position.y, -1);
		_door.GetComponent<Animator>().Play(_state);
	}

	/// <summary>
	/// The hero is hidden by scaling him to nothing, which hides his bow, arrow and cape with him.
	/// </summary>
	void showHero(bool _show)
	{
		if(_show)
		{
			hero.transform.localScale = heroScale;
		}
		else
		{
			hero.transform.localScale = new Vector3(0, 0, 0);
		}
	}
}
