// Scene Credits: the Credits lines and a canvas of CreditsLabels, one for each credit line's
// identifier, which fill their texts from Credits after the first frame.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void buildCredits()
    {
        Kit.add<Camera>("Main Camera");
        Kit.add<Credits>("Credits");

        Canvas canvas = Kit.add<Canvas>("CreditsCanvas");
        foreach (string identifier in new[] { "Title", "Design", "Programming", "Art", "Music", "Writing", "Localization", "Testing", "Thanks" })
        {
            Text label = Kit.add<Text>(identifier + "Label", canvas.gameObject);
            label.gameObject.AddComponent<CreditsLabel>().identifier = identifier;
        }

        Kit.fill();
    }
}
