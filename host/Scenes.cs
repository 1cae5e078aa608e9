// The host's scene list: each scene the game loads, built as its scene file would be (host/Scenes/).
using UnityEngine;

public static partial class Scenes
{
    public static void registerAll()
    {
        Engine.RegisterScene("Splash", buildSplash);
        Engine.RegisterScene("Intro", buildIntro);
        Engine.RegisterScene("MenuScene", buildMenuScene);
        Engine.RegisterScene("CharacterSelection", buildCharacterSelection);
        Engine.RegisterScene("Level", buildLevel);
        Engine.RegisterScene("Story", buildStory);
        Engine.RegisterScene("Market", buildMarket);
        Engine.RegisterScene("Credits", buildCredits);
    }
}
