using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exposes an SFX Toggle field and adds no behaviour of its own.
/// </summary>
public class SFXToggle : MonoBehaviour {

    public Toggle SfxButton;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
