/*
 * Holds the references for one mission entry in a cup list and starts that mission when played.
 * The list screen sets missionIdx, the state objects and isProCupMission. Play then looks the
 * mission up by index in the current pro or casual cup, passes its properties to the GameManager,
 * and switches to gameplay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {
	public GameObject notWonState;
	public GameObject lockedState;
	public GameObject wonState;
	public GameObject prize;
	public GameObject continueLabel;
	public MissionProgressMap progressMap;
	public Text prizeText;

	public int missionIdx;

	public Image place;

	[SerializeField] LocalizedText title;

	public bool isProCupMission = false;

	public void SetContinue(bool hasContinue) {
		continueLabel.SetActive(hasContinue);
	}

	public void SetProgressMeter(int totalLevels, int currentLevel, int savedLevel) {
		progressMap.SetMissionData(totalLevels, currentLevel, savedLevel);
	}

	public void SetEnemyCount(int enemies) {
		title.SetValues(enemies);
	}

	public void SetIcon(Sprite s) {
		place.sprite = s;
	}

	public void SetPrize(string s) {
		prizeText.text = s;
	}

	public void Play() {
		GameManager gameManager = FindObjectOfType<GameManager>();
		if (isProCupMission) {
			// missionIdx must be a valid index into the chosen cup's missions; true marks this as
			// a pro cup mission.
			gameManager.SetCurrentMissionConfig(UserInventory.GetCurrentProCup().missions[missionIdx].properties, true);
		} else {
			gameManager.SetCurrentMissionConfig(UserInventory.GetCurrentCasualCup().missions[missionIdx].properties, false);
		}

		UIController.Instance.SetState(UIState.gamePlay);
	}
}
