using UnityEngine;

/// <summary>
/// Holds no state or behaviour, because both Unity callbacks are empty.
/// </summary>
public class DropPool : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
