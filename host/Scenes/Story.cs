// Scene Story: the story reader: the StoriesManager with the title, text and character image of
// the chosen story, the exit button back to the vault, the loading canvas, music and GUI sound,
// scanlines, and the data, language, sound effect and achievement managers it calls.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void buildStory()
    {
        Kit.add<Camera>("Main Camera");
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<SoundEffects>("SoundEffects");
        Kit.add<AchievementManager>("AchievementManager");

        StoriesManager stories = Kit.add<StoriesManager>("StoriesManager");
        Canvas canvas = Kit.add<Canvas>("StoryCanvas");
        stories.charImg = Kit.add<Image>("CharImage", canvas.gameObject);
        stories.titleTx = Kit.add<Text>("TitleText", canvas.gameObject);
        stories.storyTx = Kit.add<Text>("StoryText", canvas.gameObject);
        Button exit = Kit.add<Button>("ExitButton", canvas.gameObject);
        stories.exitBttnTx = Kit.add<Text>("ExitText", exit.gameObject);
        exit.onClick.AddListener(stories.buttonExitClick);
        stories.scanlines = Kit.add<Image>("Scanlines", canvas.gameObject).gameObject;

        Canvas loading = Kit.add<Canvas>("LoadingCanvas");
        stories.loadingCanvas = loading.gameObject;
        stories.loadingLabel = Kit.add<Text>("LoadingLabel", loading.gameObject);
        stories.loadingTx = Kit.add<Text>("LoadingText", loading.gameObject);

        stories.music = Kit.add<AudioSource>("StoryMusic");
        stories.music.loop = true;
        stories.music.playOnAwake = true;
        stories.guiSound = Kit.add<AudioSource>("GUISound");

        Kit.fill();
    }
}
