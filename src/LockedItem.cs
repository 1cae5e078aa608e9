using UnityEngine;

/// <summary>
/// A button that opens once its identifier is unlocked (Unlockables), as StoryButton does; a locked
/// one is not interactable and shows the Image's own sprite.
/// </summary>
public class LockedItem : StoryButton {
}
