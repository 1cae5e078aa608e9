using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// The offer made after the hero falls: watch a rewarded video to come back to life. Yes plays the
/// video and a finished video revives the hero; no, a skipped or failed video, or a second fall in
/// the same run goes on to the result screen. While the offer is open, enemies stand still
/// (Advance reads isAdOptionActive).
/// </summary>
public class AdvertisementManager : MonoBehaviour {
	public static AdvertisementManager Instance;

	// Dialog types
	public const int TYPE_REVIVE   = 1;
	// Ad types
	public const int TYPE_AD_VIDEO = 1;
	// Reward types
	public const int TYPE_SP       = 1;

	public bool isAdOptionActive;
	public bool stopRequestingVideo;

	[Header("Dialog")]
	public Canvas adDialog;
	public Button yesButton;

	int dialogType;
	Hero hero;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		adDialog.enabled = false;
		hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
	}

	/// <summary>
	/// Opens the offer and pushes REVIVE, so back declines it through IngameBackSys. The yes button
	/// waits until a video is ready.
	/// </summary>
	public void showAdDialog(int _type, int _adType, int _rewardType, int _amount)
	{
		// One revive a run: after it, a fall goes straight to the results.
		if(_type == TYPE_REVIVE && WarcherGame.reviveAdUsedOnce)
		{
			isAdOptionActive = false;
			showResults();
			return;
		}

		dialogType = _type;
		isAdOptionActive = true;
		stopRequestingVideo = false;
		adDialog.enabled = true;
		yesButton.interactable = false;
		IngameBackSys.Instance.addMenu(IngameBackSys.REVIVE);
		StartCoroutine(requestVideo());
	}

	IEnumerator requestVideo()
	{
		while(!stopRequestingVideo && !Advertisement.IsReady("rewardedVideo"))
		{
			yield return new WaitForSeconds(.5f);
		}
		if(!stopRequestingVideo)
		{
			yesButton.interactable = true;
		}
	}

	public void dialogResponce(bool _res)
	{
		// An answer is taken only while the offer is open.
		if(!isAdOptionActive)
			return;

		isAdOptionActive = false;
		stopRequestingVideo = true;
		adDialog.enabled = false;

		if(_res)
		{
			// Back only ever declines, so the REVIVE entry is removed here for a yes.
			IngameBackSys.Instance.popMenu();
			ShowRewardedAd();
		}
		else
		{
			showResults();
		}
	}

	void ShowRewardedAd()
	{
		if(Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			showResults();
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch(result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			if(dialogType == TYPE_REVIVE)
			{
				revive();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			showResults();
			break;
		case ShowResult.Failed:
			Debug.Log("The ad failed to be shown.");
			showResults();
			break;
		}
	}

	/// <summary>
	/// Brings the hero back: the life bar refills to the hero's maximum (LifeManager.getReady reads
	/// isReviving) and, once full, the hero stands up, dismisses Coronya and ends the revive
	/// (Hero.dismissCoronyaAfterRevive). The game-over latch is opened again so a second fall is
	/// seen.
	/// </summary>
	void revive()
	{
		WarcherGame.reviveAdvertisementUsed = true;
		WarcherGame.reviveAdUsedOnce = true;
		Cipfried.cipfried.continueWaveAfterRevice = true;

		PauseManager.pauseMngr.gameOverText.enabled = false;
		hero.isReviving = true;
		LifeManager.lifeMngr.getReady();
		PauseManager.canShowGameOver = true;

		// Game over stopped and muted the music; the track of the moment comes back.
		if(DataManager.Instance.getMusicState() == 1)
		{
			MusicManager.musicMngr.currentLevelMusic.mute = false;
			MusicManager.musicMngr.bossLevelMusic.mute = false;
			if(!LevelManager.Instance.BossTime())
			{
				MusicManager.musicMngr.currentLevelMusic.Play();
			}
		}
	}

	void showResults()
	{
		PauseManager.pauseMngr.StartCoroutine(PauseManager.pauseMngr.showResultScreen(0f));
	}
}
