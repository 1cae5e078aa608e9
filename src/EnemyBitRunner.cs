using UnityEngine;

/// <summary>
/// Runner. Advance lets it fall after death and stops it once it is grounded.
/// Death and ground contact come from EnemyBase.
/// </summary>
public class EnemyBitRunner : EnemyBase
{
}
