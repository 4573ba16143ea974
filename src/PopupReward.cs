/*
 * Mission-complete popup. On Show it claims and displays only the first reward of the current
 * mission, as an avatar icon or a coin amount, then advances the player's progress. Continue
 * routes back to the list the mission came from.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupReward : UIElement {
	public GameObject rewardCoins, rewardAvatar;
	public Image rewardAvatarImage;
	public Text coinsText;

	public override void Show() {
		var manager = FindObjectOfType<GameManager>();
		Mission mission = manager.currentMission;
		if (mission.rewards != null && mission.rewards.Length > 0) {
			GameReward reward = mission.rewards[0];
			// Claim runs on every Show, before anything is displayed.
			reward.Claim();
			if (reward.type == rewardType.avatar) {
				rewardAvatar.SetActive(true);
				rewardCoins.SetActive(false);
				rewardAvatarImage.sprite = reward.GetAvatarPrefab().GetComponentInChildren<CharacterAnimationController>().icon;
			}
			if (reward.type == rewardType.softCurrency) {
				rewardAvatar.SetActive(false);
				rewardCoins.SetActive(true);
				coinsText.text = reward.GetSoftCurrencyAmmount().ToString();
			}
		}

		// Pro cup missions advance the pro cup's id progress; all others advance the current
		// avatar's progress.
		if (manager.isProCupMission) {
			UserInventory.AdvanceIdProgress(manager.proCupID);
		} else {
			UserInventory.AdvanceAvatarProgress(UserInventory.GetCurrentAvatar());
		}

		base.Show();
	}

	public override void Hide() {
		base.Hide();
	}

	public void Continue() {
		var manager = FindObjectOfType<GameManager>();

		UIController.Instance.ShowPopup(Popup.none);

		// Pro cup is checked before endless, so a mission flagged as both returns to the pro cup
		// list.
		if (manager.isProCupMission) {
			UIController.Instance.SetState(UIState.cuplistPro);
		} else if (manager.isEndless) {
			UIController.Instance.SetState(UIState.mainmenu);
		} else {
			UIController.Instance.SetState(UIState.cuplistCasual);
		}
	}
}
