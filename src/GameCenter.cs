using UnityEngine;

/// <summary>
/// Leaderboards over the platform's social service (Social). The player is signed in after the
/// main menu's entrance until they decline once (DONT_SHOW_LOGIN_POPUP); scores are reported only
/// while signed in, and the saved bests are reported once a session (gameCenterReported).
/// </summary>
public class GameCenter : MonoBehaviour {
	public static GameCenter Instance;

	[Header("Leaderboards")]
	public string android_leaderArcadeId    = "leaderboard_arcade_waves";
	public string android_leaderBossRushId  = "leaderboard_boss_rush_time";

	bool isLoginPending;

	void Awake()
	{
		Instance = this;
	}

	public void reportLeaderScore(int _score, string _leaderboardId)
	{
		if(!Social.localUser.authenticated)
			return;

		Social.ReportScore(_score, _leaderboardId, success => {
			Utils.DebugLog("Score " + _score + " reported to " + _leaderboardId + ": " + success);
		});
	}

	/// <summary>
	/// Sends the saved arcade wave and boss rush best time (in hundredths, as BossRushTime reports
	/// it) once the player is signed in.
	/// </summary>
	public void reportGameCenterInfo()
	{
		if(!Social.localUser.authenticated)
			return;

		WarcherGame.gameCenterReported = true;

		int maxWave = DataManager.Instance.getData(DataManager.MAX_WAVE);
		if(maxWave > 0)
		{
			reportLeaderScore(maxWave, android_leaderArcadeId);
		}

		int bestTime = DataManager.Instance.getData(DataManager.BOSH_RUSH_MIN) * 60 * 100
			+ DataManager.Instance.getData(DataManager.BOSH_RUSH_SEC) * 100
			+ DataManager.Instance.getData(DataManager.BOSH_RUSH_HUN);
		if(bestTime > 0)
		{
			reportLeaderScore(bestTime, android_leaderBossRushId);
		}
	}

	/// <summary>
	/// Asks the platform to sign the player in; its sign-in popup stands on the back stack as
	/// GOOGLE_LOGIN until it answers.
	/// </summary>
	public void showLoginPopup()
	{
		if(Social.localUser.authenticated)
			return;

		isLoginPending = true;
		MainMenuBackSys.Instance.addMenu(MainMenuBackSys.GOOGLE_LOGIN);
		Social.localUser.Authenticate(onLoginResult);
	}

	void onLoginResult(bool _success)
	{
		// Back has already declined and popped the entry.
		if(!isLoginPending)
			return;

		isLoginPending = false;
		MainMenuBackSys.Instance.popMenu();

		if(_success)
		{
			DataManager.Instance.setData(DataManager.IS_LOGGED_TO_GOOGLE, 1);
		}
		else
		{
			noLoginToGoogle();
		}
	}

	/// <summary>
	/// The player declined signing in: not asked again.
	/// </summary>
	public void noLoginToGoogle()
	{
		isLoginPending = false;
		DataManager.Instance.setData(DataManager.IS_LOGGED_TO_GOOGLE, 0);
		DataManager.Instance.setData(DataManager.DONT_SHOW_LOGIN_POPUP, 1);
	}
}
