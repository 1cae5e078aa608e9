// Scene Splash: the launch screen: the studio logo image, the loading canvas with its label, the
// SplashScreen that applies the saved sound state and loads Intro, and the data, language and sound
// effect managers it calls.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void buildSplash()
    {
        Kit.add<Camera>("Main Camera");
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<SoundEffects>("SoundEffects");

        Canvas logoCanvas = Kit.add<Canvas>("LogoCanvas");
        Image logo = Kit.add<Image>("LogoImage", logoCanvas.gameObject);
        Canvas loadingCanvas = Kit.add<Canvas>("LoadingCanvas");
        loadingCanvas.enabled = false;
        Text loadingTx = Kit.add<Text>("LoadingText", loadingCanvas.gameObject);

        SplashScreen splash = Kit.add<SplashScreen>("SplashScreen");
        splash.logoImage = logo;
        splash.loadingCanvas = loadingCanvas;
        splash.loadingTx = loadingTx;

        Kit.fill();
    }
}
