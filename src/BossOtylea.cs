using UnityEngine;

/// <summary>
/// Otylea sleeps until BossRushTime's clip event wakes her: in boss rush her waking brings the
/// level's boss. She leaves through her magic door.
/// </summary>
public class BossOtylea : MonoBehaviour
{
	public static BossOtylea Instance;

	Animator anim;

	void Awake()
	{
		Instance = this;
		anim = GetComponent<Animator>();
	}

	public void wakeUp()
	{
		anim.Play("otyleaWakeUp");
		LevelManager.Instance.setBossTime(true);
		EnemyCreator.enCrt.spawnBoss();
	}

	/// <summary>
	/// Called when her door closes on her.
	/// </summary>
	public void hide()
	{
		gameObject.SetActive(false);
	}
}
