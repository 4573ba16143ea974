/*
 * Builds a runtime enemy from properties, using the configured template when a template id is set.
 * Each listed move becomes an Attack.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class Enemy   {
	[SerializeField]
	public float health;
	[SerializeField]
	public string skinAsset;
	[SerializeField]
	public Attack[] enemyMoves;

	public Enemy (EnemyProperties properties){
	 
		 if(properties.templateObjectId !=string.Empty){
			properties = GameConfiguration.instance.GetObjectByID(properties.templateObjectId) as EnemyProperties;
		}
 
		health = properties.health;
		skinAsset = properties.skinAsset;
		enemyMoves = properties.enemyMoves.Select(x => new Attack(x)).ToArray();
	}
}
