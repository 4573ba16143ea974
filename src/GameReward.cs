/*
 * Wraps a reward's properties and applies it through UserInventory. Claim unlocks an avatar by
 * name or adds a soft-currency amount, and any other reward type does nothing.
 */
using UnityEngine;

public class GameReward  {
	RewardProperties properties ; 

	public GameReward(RewardProperties properties) {
		this.properties = properties ;	
	}

	public rewardType type {
		get {
			return properties.type;
		}
	}

	public string value {
		get {
			return properties.value;
		}
	}

	public void Claim() {
		switch (properties.type) {
		case rewardType.avatar : 
			UserInventory.UnlockAvatar (properties.value);
			break ;
		case rewardType.softCurrency : 
			// The cast to int drops any fractional part of ammount.
			UserInventory.GainSoftCurrency ( (int) properties.ammount );
			break ;
		}
	}

	public GameObject GetAvatarPrefab() {
		return ResourcesManager.Load<GameObject> (GameManager.CHARACTER_PREFABS + (properties.value));
	}
	public int GetSoftCurrencyAmmount() {
		return (int) properties.ammount ;
	}

}
