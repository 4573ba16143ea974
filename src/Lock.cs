/*
 * An unlockable gate. A none lock is always free and unlockable, a softCurrency lock costs
 * properties.ammount, and whether it is open is read from UserInventory by objectId.
 */
using UnityEngine;

public class Lock  {
	public LockProperties properties ;

	public Lock(LockProperties properties) {
		this.properties = properties ;	
	}

	public float GetUnlockAmmount() {
		switch (properties.type) {
		case lockType.none : return 0 ;	
		case lockType.softCurrency : return properties.ammount ;
		}
		return 0 ;
	}
	public bool IsUnlocked() {
		return UserInventory.IsLockUnlocked (properties.objectId );
	}
	public bool CanUnlock() {
		switch (properties.type) {
		case lockType.none : return true ;	
		case lockType.softCurrency : 
			return UserInventory.GetSoftCurrency () >= properties.ammount ;
		}
		return false ;
	}

	/// <summary>
	/// Only a softCurrency lock records itself as unlocked, and only when spending succeeds; a none
	/// lock returns true without recording anything.
	/// </summary>
	public bool Unlock() {
		if (CanUnlock()) {
			switch (properties.type) {
			case lockType.none : return true ;	
			case lockType.softCurrency : 
				if (UserInventory.SpendSoftCurrency ((int)properties.ammount)) {
					UserInventory.SetUnlockedLock (properties.objectId) ;
					return true ;
				}
				return false ;
			}
		}
		return false ;
	}
}
