/*
 * Serializable enemy record with health, a skin asset name and its list of attacks, plus the array
 * wrapper loaded from JSON.
 */
using UnityEngine;

[System.Serializable]
public class EnemyProperties : ConfigurationObject
{    
    [SerializeField]
    public float health;
    [SerializeField]
    public string skinAsset;
	[SerializeField]
	public AttackProperties[] enemyMoves;
}

[System.Serializable]
public class EnemiesConfiguration
{
    [SerializeField]
    public EnemyProperties[] enemies;
}
