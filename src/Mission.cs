/*
 * Builds a mission's Level and GameReward arrays from MissionProperties, first swapping in a
 * template object from GameConfiguration when templateObjectId is set. GameManager reads levels
 * through the virtual GetLevelAt and GetLevelsLenght, and each reward helper reads only the first
 * reward.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Mission  {

	[SerializeField]
	public MissionProperties properties;
	private Level[] levels ;
	public GameReward[] rewards ;

	public Mission() {

	}

	public Mission(MissionProperties properties) {

		// With a template, the passed properties are replaced entirely by the template object,
		// which is then stored.
		if (properties.templateObjectId != string.Empty) {
			properties = GameConfiguration.instance.GetObjectByID (properties.templateObjectId) as MissionProperties ;
		}

		this.properties = properties;

		levels = properties.levels.Select (x=> { 
			return new Level(x) ; 
		}).ToArray() ;

		// A null rewards array is replaced on the properties object itself, so later readers of
		// that object see an empty array.
		if (properties.rewards == null) {
			properties.rewards = new RewardProperties[0];
		}


		rewards = properties.rewards.Select (x=> { 
			return new GameReward(x) ; 
		}).ToArray() ;

	}


	public string iconAsset {
		get {
			return properties.iconAsset;
		}
	}

	public string name {
		get {
			return properties.name;
		}
	}

	public virtual Level GetLevelAt(int index) {
		return levels[index];
	}

	public virtual int GetLevelsLenght() {
		return levels.Length;
	}

	/// <summary>
	/// True whenever at least one reward exists, whatever its type.
	/// </summary>
	public bool HasSoftCurrencyReward() {
		if (rewards == null) return false ;
		if (rewards.Length == 0 ) return false ;
		return (true);
	}
	/// <summary>
	/// Reads rewards[0]; with no rewards the index is out of range and it throws.
	/// </summary>
	public int SoftCurrencyRewardAmmount() {
		return rewards[0].GetSoftCurrencyAmmount();
	}

	internal Sprite GetAvatarRewardSprite() {
		return rewards [0].GetAvatarPrefab ().GetComponentInChildren<CharacterAnimationController> ().icon;
	}

	internal string GetAvatarRewardName() {
		return rewards [0].value;
	}
}
