/*
 * Switches LanguageManager to the saved language on Start; it sets no labels itself.
 */
using SmartLocalization;
using UnityEngine;

public class LocalizationMarket : MonoBehaviour {

    private LanguageManager languageManager;

    private string lang;


    // Use this for initialization
    void Start () {
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);
    }
}
