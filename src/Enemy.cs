using UnityEngine;

/// <summary>
/// Plain walker. Advance stops it at once when it dies, without waiting for it to land.
/// Death and ground contact come from EnemyBase.
/// </summary>
public class Enemy : EnemyBase
{
}
