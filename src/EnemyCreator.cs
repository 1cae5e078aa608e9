using UnityEngine;

/// <summary>
/// Spawns the enemies of the level while SpawnEnemies is on and keeps the run's enemy counts.
/// The counts and the arcade wave number are static, so they carry over into the next level;
/// PauseManager.resetLevel and resetArcade clear them.
/// </summary>
public class EnemyCreator : MonoBehaviour
{
	public static EnemyCreator enCrt;

	public static int EnemiesKilled;
	public static int EnemiesCreated;
	public static int EnemiesEscaped;
	public static int EnemiesDestroyed;
	public static bool SpawnEnemies;

	// Arcade waves run from 1 until resetArcade.
	static int waveCount = 1;

	// Normal spawning stops while a boss is on the scene.
	public bool bossOnScene;

	public GameObject[] enemyPrefabs;
	public GameObject bossPrefab;
	public Transform spawnPoint;
	public float spawnDelay = 2f;
	public int enemiesPerWave = 10;

	float spawnTimer;
	int spawnedInWave;
	IngameShop ingShop;

	void Awake()
	{
		enCrt = this;
	}

	void Start()
	{
		ingShop = GameObject.FindWithTag("IngameShop").GetComponent<IngameShop>();
	}

	void Update()
	{
		if(!SpawnEnemies || bossOnScene || PauseManager.IsGameOver || LevelManager.Instance.isLevelEnd || ingShop.isShopOpen)
		{
			return;
		}

		// Scaled time, so the pause menu (timeScale 0) holds the spawning too.
		spawnTimer += Time.deltaTime;
		if(spawnTimer >= spawnDelay)
		{
			spawnTimer = 0;
			spawnEnemy();
		}
	}

	void spawnEnemy()
	{
		GameObject _enemy = Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)]);
		_enemy.transform.position = spawnPoint.position;
		EnemiesCreated++;
		spawnedInWave++;

		// The wave ends with its last enemy sent out.
		if(spawnedInWave >= enemiesPerWave)
		{
			spawnedInWave = 0;
			waveCount++;
			LevelManager.Instance.WaveEnded();
		}
	}

	/// <summary>
	/// The level's boss comes once boss time is announced; the combo meter is pinned while it fights.
	/// </summary>
	public void spawnBoss()
	{
		GameObject _boss = Instantiate(bossPrefab);
		_boss.transform.position = spawnPoint.position;
		EnemiesCreated++;
		ComboManager.Instance.isBossFight = true;
	}

	/// <summary>
	/// Enemies the player stopped: killed by attacks plus destroyed by the soul catcher.
	/// </summary>
	public int getEnemiesStopped()
	{
		return EnemiesKilled + EnemiesDestroyed;
	}

	public int getWaveCount()
	{
		return waveCount;
	}

	public void resetArcade()
	{
		waveCount = 1;
	}
}
