/*
 * Fills on-screen text fields each frame with run statistics read from static counters and manager
 * singletons, and logs the engine version once at start. Nothing is updated unless the test
 * config's showDebug flag is on.
 */
using UnityEngine;

public class DebugScreen : MonoBehaviour
{
	[Header("Texts")]
	public UnityEngine.UI.Text FPS;
    public UnityEngine.UI.Text time;
	public UnityEngine.UI.Text enKill;
	public UnityEngine.UI.Text enSpawned;
    public UnityEngine.UI.Text soulsCaught;
    public UnityEngine.UI.Text heroXP;
    public UnityEngine.UI.Text xpNeeded;
    public UnityEngine.UI.Text goldSpent;
    public UnityEngine.UI.Text luck;
    public UnityEngine.UI.Text maxCombo;

   /// <summary>
   /// Counts only the frames in which the debug display is active, because Update returns before
   /// adding time when the flag is off.
   /// </summary>
   private float timer = 0.0f;

    void Start()
    {
        Utils.DebugLog("Unity Version: "+Application.unityVersion);
    }


    // Update is called once per frame
    void Update()
    {
        if (!TestConfigLoader.testConf.showDebug)
        {
            return;
        }

        timer += Time.deltaTime;
        // The "0.00" format shows two decimals, so 3.14159 seconds displays as "Time: 3.14".
        time.text = "Time: "+timer.ToString("0.00");
        luck.text = "Luck: "+LuckManager.Instance.getLuck()+"%";
        heroXP.text = "Hero XP: "+LvLManager.currentXP;
        xpNeeded.text = "XP needed: "+LvLManager.Instance.getNextLvlExp();
        enKill.text = "Enemies killed: "+EnemyCreator.EnemiesKilled;
        enSpawned.text = "Enemies spawned: "+EnemyCreator.EnemiesCreated;
        goldSpent.text = "Gold spent: "+GoldManager.Instance.goldSpent;
    }
}
