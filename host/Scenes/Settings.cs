// The settings panel that both the menu and the level hold: SettingsWarcher on its canvas, and a
// row a setting (title, toggle switched on as saved in the scene, On/Off label), each toggle
// wired to its handler as the inspector would.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static SettingsWarcher settingsPanel(Canvas canvas)
    {
        SettingsWarcher set = canvas.gameObject.AddComponent<SettingsWarcher>();
        set.panel = (RectTransform)Kit.obj("Panel", canvas.gameObject, typeof(RectTransform)).transform;
        set.musicT = settingRow(set, "Music", out set.musicText, () => set.musicToggle());
        set.sfxT = settingRow(set, "SFX", out set.sfxText, () => set.sfxToggle());
        set.tutorialT = settingRow(set, "Tutorial", out set.tutoText, () => set.activateTutorial());
        set.scrBttnT = settingRow(set, "ScreenButtons", out set.scrBttnText, () => set.screenButtonsToggle());
        set.notificationsT = settingRow(set, "Notifications", out set.notifText, () => set.notificationsToggle());
        set.scanlinesT = settingRow(set, "Scanlines", out set.scanlinesText, () => set.scanlinesToggle());
        set.hapticToggle = settingRow(set, "Haptic", out set.hapticText, () => set.hapticFeedbackToggle());
        set.hapticTitle = settingTitle(set, "Haptic");
        return set;
    }

    static Toggle settingRow(SettingsWarcher set, string name, out Text label, Action handler)
    {
        Kit.add<Text>(name + "Title", set.panel.gameObject);
        Toggle toggle = Kit.add<Toggle>(name + "Toggle", set.panel.gameObject);
        toggle.isOn = true;
        label = Kit.add<Text>(name, toggle.gameObject);
        toggle.onValueChanged.AddListener(v => handler());
        return toggle;
    }

    static Text settingTitle(SettingsWarcher set, string name)
    {
        return set.panel.Find(name + "Title").GetComponent<Text>();
    }
}
