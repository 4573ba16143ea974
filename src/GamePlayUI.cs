/*
 * Runs the in-game HUD around a GameManager. Show finds the manager, subscribes to its
 * level-finished event, starts the mission, and picks either the endless panel or the mission
 * progress map. OnLevelFinished turns each end state into the matching popup, or starts the next
 * level directly for endless wins that are not checkpoints. Hide swaps the manager for a fresh
 * instance from the prefab, so the next Show works with a new object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUI : UIElement {
	[SerializeField] GameManager managerPrefab;
	[SerializeField] public MissionProgressMap progressMap;
	GameManager manager;

	[SerializeField] GameObject bottomBar;
	[SerializeField] public GameObject comboPanel;
	[SerializeField] public EndlessGamePlayUI endlessUI;
	[SerializeField] TopBar topBar;
	public LocalizedText tutorialText;
	int oldCombo = 0;

	public override void Show() {
		manager = FindObjectOfType<GameManager>();
		// The handler is added on every Show. The replacement manager created in Hide is a new
		// object and starts without it.
		manager.OnLevelFinished += OnLevelFinished;
		base.Show();
		manager.StartMission();
		if (manager.isEndless) {
			progressMap.gameObject.SetActive(false);
			endlessUI.gameObject.SetActive(true);
			endlessUI.Refresh();
		} else {
			endlessUI.gameObject.SetActive(false);
			progressMap.gameObject.SetActive(true);
			// The level index is passed as both current and saved progress here; UpdateProgress
			// later passes the manager's saved progress separately.
			progressMap.SetMissionData(manager.currentMission.GetLevelsLenght(), manager.levelIndex, manager.levelIndex);
		}
	}

	public void UpdateProgress(){
		progressMap.SetMissionData(manager.currentMission.GetLevelsLenght(), manager.levelIndex, manager.GetCurrentMissionSavedProgress());
		if (manager.isEndless) {
			endlessUI.Refresh();
		}
	}

	public void HideBottomBar() {
		bottomBar.SetActive(false);
	}

	public override void Hide() {
		base.Hide();
		topBar.gameObject.SetActive(true);
		RenewGameController();
		UIController.Instance.ShowPopup(Popup.none);
		comboPanel.SetActive(false);
	}

	public void RenewGameController() {
		var old = manager.gameObject;
		manager = Instantiate(managerPrefab);
		// The old manager is destroyed after 0.2 seconds rather than at once, so both objects
		// exist for that short time.
		Destroy(old, 0.2f);
	}

	public void CheatWin() {
		manager.CheatWin();
	}

	public void OnLevelFinished(GameManager manager) {
		// Game states other than victory, completed mission and defeat are ignored.
		switch (manager.gameState) {
			case GameState.victory:
				if (manager.isEndless) {
					// In endless mode only checkpoint levels stop for a popup; any other win goes
					// straight to the next level.
					if (manager.isEndlessCheckpoint) {
						if (manager.isEndless) {
							endlessUI.RefreshEnemies();
						}
						UIController.Instance.ShowPopup(Popup.checkpoint);
						bottomBar.SetActive(true);
					} else {
						manager.StartNextLevel();
					}
				} else {
					UIController.Instance.ShowPopup(Popup.won);
					bottomBar.SetActive(true);
				}
				break;
			case GameState.completedMission:
				UIController.Instance.ShowPopup(Popup.reward);
				break;
			case GameState.defeat:
				if (manager.isEndless) {
					UIController.Instance.ShowPopup(Popup.lostEndless);
				} else {
					UIController.Instance.ShowPopup(Popup.lost);
				}
				break;
		}
	}

	public void SetCombo(int comboAmmount) {
		// Example: a combo going from 0 to 3 opens the panel showing 3, 3 to 5 only updates the
		// number, and 5 to 0 plays the hide animation. The panel is not deactivated here.
		if ( oldCombo == 0 && comboAmmount > 0) {
			comboPanel.SetActive(true);
			comboPanel.GetComponent<UIAnim>().Show();
			comboPanel.GetComponent<PerfectComboUIController>().SetComboNumber(comboAmmount);
		}
		if (comboAmmount == 0 && comboPanel.activeInHierarchy) {
			comboPanel.GetComponent<UIAnim>().Hide();
		} else {
			comboPanel.GetComponent<PerfectComboUIController>().SetComboNumber(comboAmmount);	
		}

		oldCombo = comboAmmount;
	}

	public void Back() {
		// After a defeat the menu opens directly, without pausing or asking for confirmation.
		if (manager.gameState == GameState.defeat) {
			UIController.Instance.SetState(UIState.mainmenu);
			return;
		}
		TimeManager.PauseGameTime();
		var ret = UIController.Instance.ShowPopup(Popup.confirm).GetComponent<ConfirmPopup>();
		ret.Setup(ReturnToMenu);
	}

	void ReturnToMenu(bool res) {
		// Game time resumes whatever the answer; only a confirmed answer leaves for the main menu.
		TimeManager.UnPauseGameTime();
		if (res) {
			UIController.Instance.SetState(UIState.mainmenu);
		}
	}

	public void OpenStore() {
		UIController.Instance.ShowPopup(Popup.store);
	}

	public void LeaderBoards() {
		GameSocial.ShowLeaderboard();
	}

	public void Settings() {
		UIController.Instance.ShowPopup(Popup.settings);
	}
}
