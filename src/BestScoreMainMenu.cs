using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-menu overlay: the best score (padded to seven digits, as ScoreManager shows scores) and the
/// soul points saved.
/// </summary>
public class BestScoreMainMenu : MonoBehaviour {
	public static BestScoreMainMenu Instance;

	public Text bestScoreLabel;
	public Text spLabel;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		int best = DataManager.Instance.getBestScore();
		bestScoreLabel.text = Utils.fillZerosLabel(best, 7) + best;
		setSpLabel();
	}

	public void setSpLabel()
	{
		spLabel.text = DataManager.Instance.getData(DataManager.SOUL_POINTS) + " SP";
	}
}
