/*
 * Builds the mission list for the player's current pro cup each time this screen is enabled.
 * SetInfo clears the old buttons, then creates one MissionButton per mission and gives it a won,
 * current or locked look based on the cup's saved progress index. Only the current mission gets a
 * working progress meter and can be pressed. After building, the list is scrolled to the top and,
 * when a current mission exists, toward that button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupListProUI : UIElement {
	[SerializeField] GameObject MissionButonPrefab;
	[SerializeField] UnityEngine.UI.VerticalLayoutGroup content;

	[SerializeField] UnityEngine.UI.Image CurrentCharacter;

	public void Back() {
		UIController.Instance.SetState(UIState.mainmenu);
	}


	public void Settings() {
		UIController.Instance.ShowPopup(Popup.settings);
	}
	
	void OnEnable() {
		SetInfo();
	}

	void SetInfo() {

		// GetCurrentProCup is used here without a null check, so this screen expects a current pro
		// cup to exist.
		CurrentCharacter.sprite = UserInventory.GetCurrentProCup().GetAvatarRewardSprite();

		Cup cup = UserInventory.GetCurrentProCup();

		int count = cup.missions.Length;
		//Delete old buttons
		for (int i = content.transform.childCount - 1; i >= 0; i--) {
			Destroy(content.transform.GetChild(i).gameObject);
		}

		// The progress value is the index of the first mission not yet won. With progress 2 and
		// five missions, buttons 0 and 1 show won, 2 is playable, and 3 and 4 are locked.
		int missionProgress = UserInventory.GetIdProgress(cup.properties.objectId);
		GameObject avatarMission = null;

		for (int k = 0; k < count; k++) {
			GameObject button = Instantiate(MissionButonPrefab);
			Mission m = cup.missions[k];
			button.transform.SetParent(content.transform, false);
			button.GetComponent<MissionButton>().missionIdx = k;

			button.GetComponent<MissionButton>().notWonState.SetActive(missionProgress == k);
			button.GetComponent<MissionButton>().lockedState.SetActive(missionProgress < k);
			button.GetComponent<MissionButton>().wonState.SetActive(missionProgress > k);
			if (missionProgress > k) {
				// The place image is moved under whichever state object is active so it stays
				// visible; true keeps its world position during the move.
				button.GetComponent<MissionButton>().place.transform.SetParent(button.GetComponent<MissionButton>().wonState.transform, true);
			} else if (missionProgress < k) {
				button.GetComponent<MissionButton>().place.transform.SetParent(button.GetComponent<MissionButton>().lockedState.transform, true);
			} else {
				button.GetComponent<MissionButton>().place.transform.SetParent(button.GetComponent<MissionButton>().notWonState.transform, true);
			}

			// As first sibling it is drawn before the other children of that state object.
			button.GetComponent<MissionButton>().place.transform.SetAsFirstSibling();
			button.GetComponent<MissionButton>().prize.SetActive(false);
			button.GetComponent<MissionButton>().SetEnemyCount(m.GetLevelsLenght());
			button.GetComponent<MissionButton>().SetIcon(GetLocationIcon(m.iconAsset));
			button.GetComponent<MissionButton>().isProCupMission = true;

			// Won and locked buttons stay visible but cannot be pressed.
			button.GetComponent<CanvasGroup>().interactable = (missionProgress == k);

			if (missionProgress == k) {
				// The saved level count is passed as both the current and the saved level of the
				// meter.
				int current = UserInventory.GetMissionSavedProgression(UserInventory.GetCurrentProCup().properties.objectId);
				button.GetComponent<MissionButton>().SetProgressMeter(m.GetLevelsLenght(), current, current);
				avatarMission = button;
			} else {
				button.GetComponent<MissionButton>().SetContinue(false);
				button.GetComponent<MissionButton>().progressMap.gameObject.SetActive(false);
			}
		}

		// In a ScrollRect, 1 is the top of the vertical range.
		GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

		if (avatarMission != null) {
			GetComponent<UIScrollToSelection>().SelectGameObject(avatarMission, 400, 3);
		}
	}

	Sprite GetLocationIcon(string iconAsset) {
		return ResourcesManager.Load<Sprite>(GameManager.MISSION_ICON_SPRITES+iconAsset);
	}

	public void OpenAlbum() {
		UIController.Instance.SetState(UIState.album);
	}

	public void OpenStore() {
		UIController.Instance.ShowPopup(Popup.store);
	}
}
