// Start-up and intro, through the host's scenes.
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashAppliesSavedLanguageAndLoadsIntro()
    {
        // Saves Spanish as the stored language; the next line expects Splash to have already moved
        // on to Intro.
        Play.scene("Splash", () => PlayerPrefs.SetInt("Language", WarcherGame.SPANISH));
        Assert.Equal("Intro", Engine.activeScene);
        // A short wait lets the intro draw before its text is read.
        Play.wait(0.1f);
        Assert.Contains("Saltar", Play.screen());
    }

    [Fact]
    public void IntroPlaysThroughToTheMenu()
    {
        Play.scene("Intro");
        Play.wait(5);
        // Looks the phrase up through the localization manager, so the check holds in whatever
        // language is active.
        Assert.Contains(SmartLocalization.LanguageManager.Instance.GetTextValue("Intro.Phase1"), Play.screen());
        // Forty seconds in total, five plus thirty-five, are given for the intro to finish.
        Play.wait(35);
        Assert.Equal("MenuScene", Engine.activeScene);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EscapeSkipsTheIntro()
    {
        Play.scene("Intro");
        // Escape is pressed three seconds in, long before the intro ends, and the menu must follow
        // within half a second.
        Play.run("wait 3", "key escape", "wait 0.5");
        Assert.Equal("MenuScene", Engine.activeScene);
    }
}
