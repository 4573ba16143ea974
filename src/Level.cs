/*
 * Builds a runtime level from LevelProperties: it copies the background, speed, time limits and
 * tap count, and wraps each enemy's properties in an Enemy.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Level {

	[SerializeField]
	public LevelProperties properties ; 

	public string backgroundAsset;

	public Enemy[] enemies;
	public Vector2[] enemyPositions;


	/// <summary>
	/// The constructor overwrites this default of 1, and GameManager passes the value to
	/// TimeManager.SetGameTime.
	/// </summary>
	public float gameSpeedMultiplier = 1.0f ;
	public float loseTimeLimit;
	public float winTimeLimit;
	public int totalTapsToWin;


	public Level(LevelProperties properties) {

		this.properties = properties ;
		this.backgroundAsset = properties.backgroundAsset ;

		enemies = properties.enemies.Select (x=> { 
			return new Enemy(x) ; 
		}).ToArray() ;
		this.enemyPositions = properties.enemyPositions ;

		this.loseTimeLimit = properties.loseTimeLimit ; 
		this.winTimeLimit = properties.winTimeLimit ;
		this.gameSpeedMultiplier = properties.gameSpeedMultiplier ;
		this.totalTapsToWin = properties.totalTapsToWin ;


	}
}
