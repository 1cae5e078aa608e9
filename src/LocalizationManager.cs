/*
 * Holds the culture codes of the seven supported languages and maps the saved language setting to
 * one of them. Awake publishes the static Instance, subscribes an empty handler to
 * LanguageManager.OnChangeLanguage and loads English. OnDestroy removes that handler only while a
 * LanguageManager still exists. Scene localizers call getCurrentLang to learn which culture to
 * load.
 */
using SmartLocalization;
using UnityEngine;

public class LocalizationManager : MonoBehaviour {
    public static LocalizationManager Instance;

    public static string english = "en-US";
    public static string spanish = "es";
    public static string portuguese = "pt-BR";
    public static string french = "fr-FR";
    public static string german = "de-DE";
    public static string chinese = "zh-CHS";
    public static string chineseTr = "zh-CHT";

    void Awake()
    {
        Instance = this;
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;
        // English is loaded at startup no matter what was saved; scene scripts switch to the saved
        // language afterwards.
        languageManager.ChangeLanguage(LocalizationManager.english);
    }

    // Use this for initialization
    void Start () {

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

    /// <summary>
    /// Initializes DataManager's language data first, then compares the saved value against each
    /// language. On a match it sets WarcherGame.currentLanguage as a side effect and returns that
    /// culture code. For example, a saved GERMAN sets currentLanguage to GERMAN and returns
    /// "de-DE".
    /// </summary>
    public string getCurrentLang()
    {
        DataManager.Instance.initLanguageData();

        if (DataManager.Instance.getLanguage() == WarcherGame.ENGLISH)
        {
            WarcherGame.currentLanguage = WarcherGame.ENGLISH;
            return english;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.SPANISH)
        {
            WarcherGame.currentLanguage = WarcherGame.SPANISH;
            return spanish;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.PORTUGUESE)
        {
            WarcherGame.currentLanguage = WarcherGame.PORTUGUESE;
            return portuguese;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.FRENCH)
        {
            WarcherGame.currentLanguage = WarcherGame.FRENCH;
            return french;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.GERMAN)
        {
            WarcherGame.currentLanguage = WarcherGame.GERMAN;
            return german;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.CHINESE)
        {
            WarcherGame.currentLanguage = WarcherGame.CHINESE;
            return chinese;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.CHINESE_TR)
        {
            WarcherGame.currentLanguage = WarcherGame.CHINESE_TR;
            return chineseTr;
        }

        // An unrecognized saved value falls back to "en-US" without updating
        // WarcherGame.currentLanguage.
        return english;
    }
}
