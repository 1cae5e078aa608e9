using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the level's drops switched off until a bug leaves loot.
/// </summary>
public class DropPool : MonoBehaviour
{
    public static DropPool Instance;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Switches on a free score or treasure drop where the bug fell; its OnEnable makes it hop.
    /// </summary>
    public void dropLoot(Vector3 _position)
    {
        List<GameObject> _free = new List<GameObject>();
        foreach (Transform _drop in transform)
        {
            if (!_drop.gameObject.activeSelf && (_drop.GetComponent<DropScore>() != null || _drop.GetComponent<DropTreasure>() != null))
            {
                _free.Add(_drop.gameObject);
            }
        }
        if (_free.Count > 0)
        {
            GameObject _loot = _free[Random.Range(0, _free.Count)];
            _loot.transform.position = _position;
            _loot.SetActive(true);
        }
    }
}
