/*
 * Labels the character-select screen in the saved language. Awake publishes the static Instance,
 * and Start runs init and then setStatsText. init re-reads the saved language, switches
 * LanguageManager to it, fills the fixed labels and the game-mode line. The per-character methods
 * each rerun init before writing that character's name and description.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationSelect : MonoBehaviour {

    public static LocalizationSelect Instance;
    
    [Header("Texts")]
    public Text charSelTitle;
    public Text charName;
    public Text charDesc;

    public Text playBttn;
    public Text playBttnText;

    public Text outfitBttnText;
    public Text changeBttnText;

    public Text loadingLabel;

    [Header("Stats Texts")]
    public Text rangeLabel;
    public Text agilityLabel;
    public Text lifeLabel;

    [Header("Stats Texts")]
    public Text changeBttnTextIn;
    public Text exitBttnText;
    public Text popupTitleText;

    [Header("Game Mode")]
    public Text gameModeLabel;

    /// <summary>
    /// Assigned only in init. setTitleLanguage, setStatsText, setGameModeText and the character
    /// methods all read it, so init must run before any of them.
    /// </summary>
    private LanguageManager languageManager;

    private string lang;

    [Header("Double Sp popup")]
    public Text doubleSpTitle;
    public Text doubleSpYes;
    public Text doubleSpNo;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        init();
        setStatsText();
    }

    public void init()
    {
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);

        setTitleLanguage();

        playBttnText.text = languageManager.GetTextValue("CharacterSel.PlayBttn");
        outfitBttnText.text = languageManager.GetTextValue("CharacterSel.OutfitBttn");
        changeBttnText.text = languageManager.GetTextValue("CharacterSel.ChangeBttn");

        loadingLabel.text = languageManager.GetTextValue("GUI.Loading");

        popupTitleText.text = languageManager.GetTextValue("CharacterSel.SelOutfitTitle");
        changeBttnTextIn.text = languageManager.GetTextValue("CharacterSel.ChangeBttn");
        exitBttnText.text = languageManager.GetTextValue("Shop.BttnExit");

        doubleSpTitle.text = languageManager.GetTextValue("CharacterSel.DoubleSpTitle");
        // The double-SP popup reuses the leave popup's yes/no keys rather than having its own.
        doubleSpYes.text = languageManager.GetTextValue("MM.Leave.YesBttn");
        doubleSpNo.text = languageManager.GetTextValue("MM.Leave.NoBttn");

        setGameModeText();
    }

    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    private void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
    }

    public void setLangChange()
    {
    }

    public void setTitleLanguage()
    {        
        charSelTitle.text = languageManager.GetTextValue("CharacterSel.Title");
    }

    /// <summary>
    /// Runs init first so LanguageManager holds the saved language before the name and description
    /// are read. This also rewrites all the other labels init owns.
    /// </summary>
    public void setLanguageArcher()
    {
        init();

        charName.text = languageManager.GetTextValue("CharacterSel.ArcherName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.ArcherDesc");
    }

    public void setLanguageWizard()
    {
        init();

        charName.text = languageManager.GetTextValue("CharacterSel.WizardName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.WizardDesc");
    }

    public void setLanguageKnight()
    {
        init();

        charName.text = languageManager.GetTextValue("CharacterSel.KnightName");
        charDesc.text = languageManager.GetTextValue("CharacterSel.KnightDesc");
    }

    public void setStatsText()
    {
        rangeLabel.text = languageManager.GetTextValue("CharacterSel.Range");
        agilityLabel.text = languageManager.GetTextValue("CharacterSel.Agility");
        lifeLabel.text = languageManager.GetTextValue("CharacterSel.Life");
    }

    public void setGameModeText()
    {
        // The label takes the form "<mode subtitle>: <mode name>". If the current mode matches
        // none of the four branches, the label keeps its previous text.
        string dsm = languageManager.GetTextValue("MM.Main.SubTitleGameMode");

        if (WarcherGame.currentMode == WarcherGame.STORY_MODE)
        {
            gameModeLabel.text = dsm + ": " + languageManager.GetTextValue("MM.Main.StoryBttn");
        }
        else if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE)
        {
            gameModeLabel.text = dsm + ": " + languageManager.GetTextValue("MM.Main.ArcadeBttn");
        }
        else if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE)
        {
            gameModeLabel.text = dsm + ": " + languageManager.GetTextValue("MM.Main.BossBttn");
        } else if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
        {
            gameModeLabel.text = dsm + ": " + languageManager.GetTextValue("BalloonMode.Title");
        }
    }
}
