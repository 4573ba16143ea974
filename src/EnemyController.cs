/*
 * Player controller that adds up damage against the enemy's health. Normalized health is clamped
 * to the range 0 to 1.
 */
using UnityEngine;

public class EnemyController : PlayerController {
	
	[SerializeField] public Enemy enemy;
	public float damageTaken;
	public float currentHealthNormalized { get{ return Mathf.Clamp01(1-(damageTaken/enemy.health)); } }
	public bool IsAlive { get { return damageTaken<enemy.health;}}

	public void RecieveDamage(float ammount){
		damageTaken += ammount;
	}
}
