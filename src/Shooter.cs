using UnityEngine;

/// <summary>
/// The archer's bow. Aims at a screen height taken against the shoot column (WarcherGame
/// dirCtrlHeight and dirCtrlYOff), fires arrows with the current force and waits a short delay
/// after each shot. On the wizard it hands aiming and shooting to Wizard, which casts his spells.
/// </summary>
public class Shooter : MonoBehaviour
{
	public static Shooter shtr;

	public GameObject arrowPrefab;

	[Header("Force")]
	public float force = 600f;
	public float comboForce = 850f;

	[Header("Aim")]
	// Angle reached at the top and bottom of the shoot column.
	public float maxAngle = 30f;

	[Header("Timing")]
	public float delayTime = 0.3f;
	public float arrowLifeTime = 3f;

	public bool isDelay;

	float currentForce;
	float aimAngle;
	Wizard wizard;

	void Awake()
	{
		shtr = this;
		currentForce = force;
		wizard = GetComponent<Wizard>();
	}

	/// <summary>
	/// Starts the wait after a shot; isDelay blocks aiming until it ends.
	/// </summary>
	public void afterShoot()
	{
		// The wizard's delay is SpellsShooter's, started by Wizard.attack.
		if (wizard) return;
		isDelay = true;
		Invoke("endDelay", delayTime);
	}

	public void endDelay()
	{
		isDelay = false;
	}

	/// <summary>
	/// Aims at the given screen height.
	/// </summary>
	public void toShooting(float _y)
	{
		if (wizard) { wizard.prepareAttack(); return; }
		aimAngle = getAimAngle(_y);
	}

	/// <summary>
	/// Fires an arrow from the bow towards the height released at, pushed with the current force.
	/// </summary>
	public void shoot(float _y)
	{
		if (wizard) { wizard.attack(); return; }
		toShooting(_y);

		float _rad = aimAngle * Mathf.Deg2Rad;
		Vector2 _dir = new Vector2(Mathf.Cos(_rad), Mathf.Sin(_rad));

		GameObject _arrow = Instantiate(arrowPrefab);
		_arrow.tag = "Arrow";
		_arrow.transform.position = transform.position;
		_arrow.GetComponent<Rigidbody2D>().AddForce(_dir * currentForce);

		Destroy(_arrow, arrowLifeTime);
	}

	public void applyComboForce()
	{
		currentForce = comboForce;
	}

	public void defaultForce()
	{
		currentForce = force;
	}

	/// <summary>
	/// The middle of the shoot column shoots straight; its top and bottom edges give +maxAngle
	/// and -maxAngle. Heights past the column keep the edge angle.
	/// </summary>
	float getAimAngle(float _y)
	{
		float _centre = Screen.height / 2 + WarcherGame.dirCtrlYOff;
		float _offset = (_y - _centre) / (WarcherGame.dirCtrlHeight / 2);

		return Mathf.Clamp(_offset, -1f, 1f) * maxAngle;
	}
}
