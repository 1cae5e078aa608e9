using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement progress kept by property through DataManager, one key a property, plus one
/// "Unlocked" key an achievement. ACH_READ counts for the player's whole history and is saved at
/// once; ACH_COMBO counts within one run: it is carried from level to level and cleared when the
/// run ends.
/// </summary>
public class AchievementManager : MonoBehaviour {
	public static AchievementManager Instance;

	public static string ACH_COMBO = "Achievement Combo";
	public static string ACH_READ  = "Achievement Read";

	/// <summary>
	/// Combo multiplier from which every further hit adds combo progress (ComboManager).
	/// </summary>
	public int comboNum = 20;

	// Progress that unlocks each achievement: ten hits at the top combo in one run, seven stories read.
	Dictionary<string, int> goals = new Dictionary<string, int>();
	Dictionary<string, int> values = new Dictionary<string, int>();
	List<string> runProperties = new List<string>();

	void Awake()
	{
		Instance = this;
		goals.Add(ACH_COMBO, 1000);
		goals.Add(ACH_READ, 7);
		runProperties.Add(ACH_COMBO);
	}

	/// <summary>
	/// Loads the saved progress of every property.
	/// </summary>
	public void initAchievements()
	{
		foreach(string id in goals.Keys)
		{
			values[id] = DataManager.Instance.getData(id);
		}
	}

	public void addPropertyVal(string _id, int _value)
	{
		values[_id] += _value;

		// Run properties are saved by carryValues when the run goes on to the next level.
		if(!runProperties.Contains(_id))
		{
			DataManager.Instance.setData(_id, values[_id]);
		}

		checkAchievement(_id);
	}

	void checkAchievement(string _id)
	{
		string unlockedKey = _id + " Unlocked";
		if(values[_id] >= goals[_id] && DataManager.Instance.getData(unlockedKey) == 0)
		{
			DataManager.Instance.setData(unlockedKey, 1);
			Utils.DebugLog("Achievement unlocked: " + _id);
		}
	}

	/// <summary>
	/// The run goes on to the next level: its progress is saved so the next level's
	/// initAchievements continues from it.
	/// </summary>
	public void carryValues()
	{
		foreach(string id in runProperties)
		{
			DataManager.Instance.setData(id, values[id]);
		}
	}

	/// <summary>
	/// The run is over (retry, main menu, credits): its progress starts again from zero.
	/// </summary>
	public void resetValues()
	{
		foreach(string id in runProperties)
		{
			values[id] = 0;
			DataManager.Instance.setData(id, 0);
		}
	}
}
