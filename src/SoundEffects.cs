/*
 * Holds one AudioSource for each effect and plays it through makeSound, which drops the call while
 * isSFXActive is false. MusicManager.checkSFX sets that flag from the saved SFX state.
 */
using UnityEngine;

/// <summary>
/// One AudioSource an effect. Every effect stays silent while SFX is off.
/// </summary>
public class SoundEffects : MonoBehaviour {
	public static SoundEffects Instance;

	[Header("Effects")]
	public AudioSource coinSound;
	public AudioSource finalStatsSPSound;
	public AudioSource gameOverSound;
	public AudioSource statsValueSound;
	public AudioSource towerDamageSound;
	public AudioSource splashSound;
	public AudioSource bossLifeFillSound;
	public AudioSource coronyaDoorSound;
	public AudioSource coronyaMagicSound;
	public AudioSource fanfareSound;
	public AudioSource goldDropSound;
	public AudioSource heroLifeFillSound;
	public AudioSource mainTitleSlashSound;
	public AudioSource scoreDropSound;

	/// <summary>
	/// Starts true, so effects play until the saved state is applied by MusicManager at its Start.
	/// </summary>
	bool isSFXActive = true;

	void Awake()
	{
		Instance = this;
	}

	public void setSFXActive(bool _active)
	{
		isSFXActive = _active;
	}

	/// <summary>
	/// A call made while SFX is off is dropped, not queued, so turning SFX back on does not replay
	/// it. AudioSource.Play restarts a clip that is already playing, so quick repeats of one effect
	/// cut each other off instead of overlapping.
	/// </summary>
	void makeSound(AudioSource _sound)
	{
		if(!isSFXActive)
			return;
		_sound.Play();
	}

	public void PlayCoin()           { makeSound(coinSound); }
	public void PlayFinalStatsSP()   { makeSound(finalStatsSPSound); }
	public void PlayGameOver()       { makeSound(gameOverSound); }
	public void PlayStatsValue()     { makeSound(statsValueSound); }
	public void PlayTowerDamage()    { makeSound(towerDamageSound); }
	public void Splash()             { makeSound(splashSound); }
	public void playBossLifeFill()   { makeSound(bossLifeFillSound); }
	public void playCoronyaDoor()    { makeSound(coronyaDoorSound); }
	public void playCoronyaMagic()   { makeSound(coronyaMagicSound); }
	public void playFanfareSound()   { makeSound(fanfareSound); }
	public void playGoldDrop()       { makeSound(goldDropSound); }
	public void playHeroLifeFill()   { makeSound(heroLifeFillSound); }
	public void playMainTitleSlash() { makeSound(mainTitleSlashSound); }
	public void playScoreDrop()      { makeSound(scoreDropSound); }
}
