/*
 * Bridges launch and the "Intro" scene: Start applies the saved sound-effects setting, shows the
 * loading canvas instead of the logo, begins loading "Intro" and sets the localized loading label.
 * A second coroutine chain shows a logo after one second, then starts the same load two seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class SplashScreen : MonoBehaviour
{

    private GUITexture logo;
    public Sprite landaTiaLogo;
    public Image logoImage;
    public Canvas loadingCanvas;
    public Text loadingTx;
    private LanguageManager languageManager;

    void Start()
    {
        checkSoundOptions();
        logoImage.enabled = false;
        loadingCanvas.enabled = true;
        StartCoroutine("LoadMainMenu");

        init();
    }

    public void init()
    {

        languageManager = LanguageManager.Instance;
        // The language is switched before GetTextValue so the label reads in the current language.
        languageManager.ChangeLanguage(LocalizationManager.Instance.getCurrentLang());
        loadingTx.text = languageManager.GetTextValue("GUI.Loading");
    }
    public void checkSoundOptions()
    {
        DataManager.Instance.initSFXData();

        // Only a stored state of exactly 1 enables effects; any other value disables them.
        if (DataManager.Instance.getSFXState() == 1)
        {
            SoundEffects.Instance.setSFXActive(true);
        }
        else
        {
            SoundEffects.Instance.setSFXActive(false);
        }
    }

    public  IEnumerator showLandaTiaLogo()
    {

      
        yield return new WaitForSeconds(1.0f);
        SoundEffects.Instance.Splash();
        logoImage.sprite = landaTiaLogo;
        
        StartCoroutine("keepLooking");

    }
    public  IEnumerator keepLooking()
    {

        yield return new WaitForSeconds(2.0f);
        StartCoroutine("LoadMainMenu");

     }
    public  IEnumerator LoadMainMenu()
    {

        AsyncOperation async = SceneManager.LoadSceneAsync("Intro", LoadSceneMode.Single);

        // The logo stays hidden and the canvas shown on every frame until the single-mode load
        // finishes and replaces this scene.
        while (!async.isDone)
        {
            logoImage.enabled = false;
            loadingCanvas.enabled = true;

            yield return null;
        }

    }



}
