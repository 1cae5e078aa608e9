using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The large picture of the hero chosen on the selection screen.
/// </summary>
public class BigHeroImage : MonoBehaviour {
	public static BigHeroImage Instance;

	public Image heroImage;

	[Header("Heroes")]
	public Sprite archerSprite;
	public Sprite wizardSprite;
	public Sprite knightSprite;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// 1 archer, 2 wizard, 3 knight, as CharacterSelection.selectCharacter numbers them.
	/// </summary>
	public void changeHero(int _hero)
	{
		switch(_hero)
		{
		case 1:
			heroImage.overrideSprite = archerSprite;
			break;
		case 2:
			heroImage.overrideSprite = wizardSprite;
			break;
		case 3:
			heroImage.overrideSprite = knightSprite;
			break;
		}
	}
}
