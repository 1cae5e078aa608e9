using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-menu labels in the saved language: the mode buttons, the leave dialog, the loading label and
/// the sub-menu title (game mode or vault).
/// </summary>
public class LocalizationMainMenu : MonoBehaviour {

	public static LocalizationMainMenu Instance;

	[Header("Texts")]
	public Text subTitle;
	public Text storyBttn;
	public Text arcadeBttn;
	public Text bossRushBttn;
	public Text loadingLabel;

	[Header("Leave Popup")]
	public Text leaveTitle;
	public Text leaveYes;
	public Text leaveNo;

	private LanguageManager languageManager;

	private string lang;

	void Awake()
	{
		Instance = this;
		init();
	}

	void Start()
	{
		storyBttn.text    = languageManager.GetTextValue("MM.Main.StoryBttn");
		arcadeBttn.text   = languageManager.GetTextValue("MM.Main.ArcadeBttn");
		bossRushBttn.text = languageManager.GetTextValue("MM.Main.BossBttn");
		loadingLabel.text = languageManager.GetTextValue("GUI.Loading");

		leaveTitle.text = languageManager.GetTextValue("MM.Leave.Title");
		leaveYes.text   = languageManager.GetTextValue("MM.Leave.YesBttn");
		leaveNo.text    = languageManager.GetTextValue("MM.Leave.NoBttn");
	}

	/// <summary>
	/// Switches the language manager to the saved language.
	/// </summary>
	void init()
	{
		lang = LocalizationManager.Instance.getCurrentLang();
		languageManager = LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);
	}

	/// <summary>
	/// Reloads the saved language first, so a popup opened after a language change reads the new one.
	/// </summary>
	public string getLocalizedText(string _key)
	{
		init();
		return languageManager.GetTextValue(_key);
	}

	public string getValue(string _key)
	{
		return languageManager.GetTextValue(_key);
	}

	/// <summary>
	/// 1 titles the game-mode buttons, 2 the vault.
	/// </summary>
	public void setSubTitleLang(int _menu)
	{
		if(_menu == 1)
		{
			subTitle.text = languageManager.GetTextValue("MM.Main.SubTitleGameMode");
		}
		else if(_menu == 2)
		{
			subTitle.text = languageManager.GetTextValue("MM.Main.SubTitleVault");
		}
	}
}
