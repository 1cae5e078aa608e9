using UnityEngine;

/// <summary>
/// The tower's look. ResistManager picks the damage step (1 at 14 resistance, 2 at 12, 3 at 8,
/// 4 at 4, 5 when destroyed); the intact look is the sprite the renderer starts with.
/// </summary>
public class Tower : MonoBehaviour
{
	public static Tower tower;

	public Sprite dmgSprite1;
	public Sprite dmgSprite2;
	public Sprite dmgSprite3;
	public Sprite dmgSprite4;
	public Sprite dmgSprite5;

	SpriteRenderer sprFace;

	void Awake()
	{
		tower = this;
		sprFace = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Any step other than 1 to 5 keeps the current look.
	/// </summary>
	public void setSpriteDmg(int _dmg)
	{
		switch(_dmg)
		{
		case 1:
			sprFace.sprite = dmgSprite1;
			break;
		case 2:
			sprFace.sprite = dmgSprite2;
			break;
		case 3:
			sprFace.sprite = dmgSprite3;
			break;
		case 4:
			sprFace.sprite = dmgSprite4;
			break;
		case 5:
			sprFace.sprite = dmgSprite5;
			break;
		}
	}
}
