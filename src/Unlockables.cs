using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lock state of heroes, modes, outfits and scene items (story buttons, locked items), read through
/// DataManager: the key is the item's id and 1 means unlocked (PromotionManager writes "Knight" and
/// "BossRushMode" so). Items named in freeItems are open from the start.
/// </summary>
public class Unlockables : MonoBehaviour {
	public static Unlockables Instance;

	[Header("Unlocked from the start")]
	public List<string> freeItems = new List<string> { "MainStory" };

	List<string> ids = new List<string> {
		"Wizard", "Knight", "BossRushMode",
		"ArcherOutfitA", "ArcherOutfitB", "ArcherOutfitC", "ArcherOutfitD", "ArcherOutfitE", "ArcherOutfitF",
		"WizardOutfitA", "WizardOutfitB", "WizardOutfitC", "WizardOutfitD", "WizardOutfitE", "WizardOutfitF",
		"KnightOutfitA", "KnightOutfitB", "KnightOutfitC", "KnightOutfitD", "KnightOutfitE", "KnightOutfitF"
	};
	Dictionary<string, bool> unlockData = new Dictionary<string, bool>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Reads the saved state of every id again.
	/// </summary>
	public void fillData()
	{
		foreach(string id in ids)
		{
			unlockData[id] = readStatus(id);
		}
	}

	/// <summary>
	/// True when the item is unlocked. An id asked for the first time (a scene item) is read then
	/// and kept with the others.
	/// </summary>
	public bool checkLockStatus(string _id)
	{
		if(!unlockData.ContainsKey(_id))
		{
			if(!ids.Contains(_id))
			{
				ids.Add(_id);
			}
			unlockData[_id] = readStatus(_id);
		}
		return unlockData[_id];
	}

	bool readStatus(string _id)
	{
		return freeItems.Contains(_id) || DataManager.Instance.getData(_id) == DataManager.ON;
	}
}
