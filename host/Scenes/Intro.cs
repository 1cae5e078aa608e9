// Scene Intro: the story told before the first menu: the IntroManager, Coronya with the places she
// flies to, the story text and skip canvases, the fading images of the five phases (each with an
// IntroImage over a SpriteRenderer that starts transparent; the two armies with Rigidbody2Ds), the
// magic door prefab whose "MagicDoorClose" clip calls teleportHero, music and GUI sound, the
// loading canvas, scanlines, the camera that shakes, and the data, language and sound managers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void buildIntro()
    {
        Camera camera = Kit.add<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraShake>();
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<SoundEffects>("SoundEffects");

        IntroManager intro = Kit.add<IntroManager>("IntroManager");
        intro.textFadeTime = 0.5f;
        intro.imgFadeTime = 1f;
        intro.blinkTime = 0.5f;

        // Coronya flies down from above the screen to tell the story, then off to the right.
        intro.coronya = Kit.obj("Coronya", typeof(SpriteRenderer));
        intro.coronya.transform.position = new Vector3(0, 7, 0);
        intro.storyPos = Kit.add<Transform>("CoronyaStoryPos");
        intro.storyPos.position = new Vector3(0, 3, 0);
        intro.leavePos = Kit.add<Transform>("CoronyaLeavePos");
        intro.leavePos.position = new Vector3(12, 3, 0);

        Canvas storyCanvas = Kit.obj("StoryTextCanvas", typeof(Canvas), typeof(CanvasGroup)).GetComponent<Canvas>();
        storyCanvas.GetComponent<CanvasGroup>().alpha = 0;
        intro.storyTextCanvas = storyCanvas;
        intro.storyText = Kit.add<Text>("StoryText", storyCanvas.gameObject);

        // The skip button's label is the blinking skip text.
        Canvas guiCanvas = Kit.add<Canvas>("GUICanvas");
        Button skip = Kit.add<Button>("SkipButton", guiCanvas.gameObject);
        intro.skipBttnText = Kit.add<Text>("SkipText", skip.gameObject);
        intro.skipText = intro.skipBttnText;
        skip.onClick.AddListener(intro.loadMainMenu);
        intro.scanlines = Kit.add<Image>("Scanlines", guiCanvas.gameObject).gameObject;

        Canvas loading = Kit.add<Canvas>("LoadingCanvas");
        intro.loadingCanvas = loading;
        intro.loadingTx = Kit.add<Text>("LoadingText", loading.gameObject);

        intro.music = Kit.add<AudioSource>("IntroMusic");
        intro.music.loop = true;
        intro.music.playOnAwake = true;
        intro.guiSound = Kit.add<AudioSource>("GUISound");

        // Each image IntroManager fades takes the tweened value as its alpha (IntroImage).
        GameObject image(string name, float x, float y)
        {
            GameObject g = Kit.obj(name, typeof(SpriteRenderer), typeof(IntroImage));
            g.transform.position = new Vector3(x, y, 0);
            g.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            return g;
        }

        intro.fairyArmyObj = image("FairyArmy", -3, -1);
        intro.fairyArmyObj.AddComponent<Rigidbody2D>().gravityScale = 0;
        intro.wizardArmyObj = image("WizardArmy", 3, -1);
        intro.wizardArmyObj.AddComponent<Rigidbody2D>().gravityScale = 0;

        intro.fallFairiesObj = image("FallenFairies", -2.5f, -1);
        intro.fallWizardsObj = image("FallenWizards", 2.5f, -1);

        intro.bossShadowObj1 = image("BossShadow1", 0, -0.5f);
        intro.bossShadowObj2 = image("BossShadow2", 0, -0.5f);
        intro.bossShadowObj3 = image("BossShadow3", 0, -0.5f);
        intro.bossShadowObj4 = image("BossShadow4", 0, -0.5f);
        intro.bossShadowObj5 = image("BossShadow5", 0, -0.5f);
        intro.bossShadowObj6 = image("BossShadow6", 0, -0.5f);
        intro.bossShadowObj7 = image("BossShadow7", 0, -0.5f);
        intro.bossShadowObj8 = image("BossShadow8", 0, -0.5f);
        intro.bossShadowObjEnd = image("BossShadowEyes", 0, -0.5f);

        intro.towerObj1 = image("Tower1", 0, -1);
        intro.towerObj2 = image("Tower2", 0, -1);
        intro.towerObj3 = image("Tower3", 0, -1);
        intro.towerObj4 = image("Tower4", 0, -1);
        intro.towerObj5 = image("Tower5", 0, -1);
        intro.towerObj6 = image("Tower6", 0, -1);
        intro.towerObj7 = image("Tower7", 0, -1);
        intro.towerObj8 = image("Tower8", 0, -1);

        intro.archerObj = image("Archer", -3, -1.5f);
        intro.wizardObj = image("Wizard", 0, -1.5f);
        intro.wizardWpObj = image("WizardWeapon", 0.4f, -1.2f);
        intro.kinaObj = image("Kina", 3, -1.5f);

        // The door prefab, kept out of play under an inactive holder; callDoors places a copy on
        // each hero and plays its closing clip, which hides the heroes through teleportHero.
        GameObject prefabs = Kit.obj("Prefabs");
        prefabs.SetActive(false);
        GameObject door = Kit.obj("MagicDoorIntro", prefabs, typeof(SpriteRenderer), typeof(Animator), typeof(MagicDoor));
        door.GetComponent<MagicDoor>().isIntroDoor = true;
        door.GetComponent<Animator>().AddClipEvent("MagicDoorClose", 0.8f, "teleportHero");
        door.GetComponent<Animator>().AddClipEvent("MagicDoorClose", 1f, "coronyaExit");
        intro.magicDoorArch = door.transform;
        intro.magicDoorWiz = door.transform;
        intro.magicDoorKina = door.transform;

        Kit.fill();
    }
}
