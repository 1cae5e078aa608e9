using UnityEngine;

/// <summary>
/// The scene's music and GUI sound sources. The saved music and SFX states are applied at Start;
/// SettingsWarcher changes them afterwards.
/// </summary>
public class MusicManager : MonoBehaviour {
	public static MusicManager musicMngr;

	[Header("Music")]
	public AudioSource currentLevelMusic;
	public AudioSource bossLevelMusic;
	public AudioSource statsSong;
	public AudioSource shopSound;

	[Header("GUI")]
	public AudioSource guiSound;
	public AudioSource guiSoundItem;

	void Awake()
	{
		musicMngr = this;
	}

	void Start()
	{
		DataManager.Instance.initMusicData();
		if(DataManager.Instance.getMusicState() == 1)
		{
			currentLevelMusic.mute = false;
			if(!currentLevelMusic.isPlaying)
			{
				currentLevelMusic.Play();
			}
		}
		else
		{
			// Same silence as SettingsWarcher's music off.
			currentLevelMusic.volume = 0f;
			statsSong.volume = 0f;
			shopSound.volume = 0f;
		}
		checkSFX();
	}

	/// <summary>
	/// The result screen's song replaces the level and boss music.
	/// </summary>
	public void playStatsSong()
	{
		currentLevelMusic.Stop();
		bossLevelMusic.Stop();
		statsSong.mute = false;
		statsSong.Play();
	}

	/// <summary>
	/// Applies the saved SFX state to the sound effects and the GUI sounds. Both settings panels
	/// call it before they open, so it also shows the saved music, SFX and tutorial states there.
	/// </summary>
	public void checkSFX()
	{
		DataManager.Instance.initSFXData();
		DataManager.Instance.initTutorialData();
		if(SettingsWarcher.Instance)
		{
			SettingsWarcher.Instance.musicT.isOn = DataManager.Instance.getMusicState() == 1;
			SettingsWarcher.Instance.sfxT.isOn = DataManager.Instance.getSFXState() == 1;
			SettingsWarcher.Instance.tutorialT.isOn = DataManager.Instance.getTutorialState() == 1;
			SettingsWarcher.Instance.refreshToggleLang();
		}
		if(DataManager.Instance.getSFXState() == 1)
		{
			SoundEffects.Instance.setSFXActive(true);
			guiSound.volume = 1f;
			if(guiSoundItem)
			{
				guiSoundItem.volume = 1f;
			}
		}
		else
		{
			SoundEffects.Instance.setSFXActive(false);
			guiSound.volume = 0f;
			if(guiSoundItem)
			{
				guiSoundItem.volume = 0f;
			}
		}
	}
}
