/*
 * Wraps attack properties, replacing them with the configured template when a template id is set.
 * It builds one Tap at construction and a new Shoot on every read.
 */
using System;
using UnityEngine;

[Serializable]
public class Attack {
	[SerializeField]
	private AttackProperties properties;
	[SerializeField]
	public Tap tap;

	public Attack(AttackProperties properties){
		if(properties.templateObjectId != string.Empty){
			properties = GameConfiguration.instance.GetObjectByID(properties.templateObjectId) as AttackProperties;
		}
		this.properties = properties;
		tap = new Tap(properties.tap);
	}

	[SerializeField]
	public Shoot shoot {
		get {
			return new Shoot(properties.shoot);
		}
	}
}
