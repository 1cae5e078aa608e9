using UnityEngine;

// unused component. skill that can be activate as a skill and it will increase the chance that we get loots from bugs.
public class LuckManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the last instance to wake is the one others see.
	/// </summary>
	public static LuckManager Instance;
	private int luck = 20;
	void Awake(){
		Instance = this;
		// Resets luck to 20 each time the component wakes.
		setLuckToDefault ();
	}
	void Update () {
	}

	public int getLuck(){
		return luck;
	}

	public void setLuck( int _value ){
		luck = _value;
	}

	public void setLuckToDefault(){
		// Must match the field initializer so both give the same default.
		luck = 20; 
	}
}
