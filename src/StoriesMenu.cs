/*
 * Runs the story selection popup. A cursor follows the chosen entry among panelParent's children,
 * a label shows its localized title, and reading loads the Story scene. Selections are numbered 1
 * to 7, and subtracting one gives both the child index and the story index.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class StoriesMenu : MonoBehaviour {
	public static StoriesMenu Instance;

	public LocalizationMainMenu localization;

	public Canvas  popupCanvas;
	public Image   cursor;
	public Image   panelParent;

	[Header("Stories")]
	public Text titleText;
	public Text currStorySelText;

	[Header("Buttons")]
	public Text  readBttnTx;
	public Text  exitBttnTx;
	public Button initButton;

	int currStorySel = 1;

	void Awake () {
		Instance = this;
	}

	void Start()
	{
		popupCanvas.enabled = false;
	}

	void Update()
	{
		// Keeps the cursor on the first entry each frame while story 1 is selected.
		if(currStorySel == 1)
			cursor.transform.position = panelParent.transform.GetChild(0).transform.position;
	}

	/// <summary>
	/// Selects story 1 again: its label, its cursor and a later read.
	/// </summary>
	public void tryToSelItem()
	{
		currStorySel = 1;
		setSelectedStoryTx(1);
		cursor.transform.position = panelParent.transform.GetChild(0).transform.position;
	}

	public void showStoriesPopup()
	{
		Utils.DebugLog("showStoriesPopup");
		popupCanvas.enabled = true;
		// Every opening resets the selection to story 1.
		tryToSelItem();

		readBttnTx.text = localization.getLocalizedText("MM.Stories.ReadBttn");
		exitBttnTx.text = localization.getLocalizedText("Shop.BttnExit");
		titleText.text  = localization.getLocalizedText("MM.Stories.Title");
	}

	public void showStorySelected()
	{
		// Converts to zero-based: story 3 is read as 2.
		WarcherGame.currentStoryToRead = currStorySel - 1;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Story");
	}

	public void hideStoriesPopup()
	{
		// Only hides the canvas; the selection stays until the next opening.
		popupCanvas.enabled = false;
	}

	public void setSelectedStory(int _num)
	{
		currStorySel = _num;
		// Entry _num sits at child _num - 1, so 3 points the cursor at child 2.
		cursor.transform.position = panelParent.transform.GetChild(_num - 1).transform.position;
		setSelectedStoryTx(currStorySel);
	}

	public  void setSelectedStoryTx(int _num)
	{
		// Numbers 1 to 7 each pick a title key and wrap its text in double quotes; any other
		// number leaves the label unchanged.
		switch(_num)
		{
		case 2:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Archer") + '"';
			break;
		case 3:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Wizard") + '"';
			break;
		case 4:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Kina") + '"';
			break;
		case 5:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Fairy") + '"';
			break;
		case 6:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Seller") + '"';
			break;
		case 7:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.Witch") + '"';
			break;
		case 1:
			currStorySelText.text = '"' + localization.getLocalizedText("MM.Stories.BookTitle.MainStory") + '"';
			break;
		}
	}
}
