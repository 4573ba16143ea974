/*
 * Level-won popup that offers to continue or, before the mission's last level, to save progress by
 * paying coins or watching an ad. Saving stores the manager's level index under the pro cup id or
 * the current avatar. Every successful path then starts the next level and closes popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupWin : UIElement {
	public Text coinsToSaveProgress;
	public Button saveProgressButton;

	public override void Show() {

		// The save option is hidden once levelIndex reaches the level count: with 5 levels, index
		// 5 hides it and index 3 shows it.
		bool finisDeNivel = FindObjectOfType<GameManager>().levelIndex >= FindObjectOfType<GameManager>().currentMission.GetLevelsLenght();

		if (finisDeNivel) {
			saveProgressButton.gameObject.SetActive(false);
		} else {
			saveProgressButton.gameObject.SetActive(true);
			coinsToSaveProgress.text = GameConfiguration.instance.gameplayConfiguration.saveProgressCost.ToString();
		}

		base.Show();
	}

	public void Continue() {
		var manager = FindObjectOfType<GameManager>();
		manager.StartNextLevel();
		UIController.Instance.ShowPopup(Popup.none);
	}

	public void SaveProgressCoins() {

		//buy skip.
		if (UserInventory.SpendSoftCurrency(GameConfiguration.instance.gameplayConfiguration.saveProgressCost)) {
			// Analytics records levelIndex minus one as the level.
			Analytics.Track(AnalyticsEventType.SaveProgress, "SavingProgress_Coins", (FindObjectOfType<GameManager>().levelIndex - 1).ToString());

			// SaveProgress reads levelIndex, so it runs before Continue calls StartNextLevel.
			SaveProgress();
			Continue();

		} else {
			// If the coins cannot be spent, nothing is saved and the popup stays open.
			UIController.Instance.OpenCannotExecuteTransactionPopUp();
		}

	}

	public void SaveProgressVideo() {
		GameAdvertising.Show(HandleShowResult);
	}

	void HandleShowResult(GameAdvertisingResult result) {
		switch (result) {
			case GameAdvertisingResult.Success:
				Debug.Log("The ad was successfully shown.");
				Analytics.Track(AnalyticsEventType.SaveProgress, "SavingProgress_Video", (FindObjectOfType<GameManager>().levelIndex - 1).ToString());
				SaveProgress();
				Continue();
				break;
			// A skipped ad still continues, but progress is not saved.
			case GameAdvertisingResult.Fail:
				Debug.Log("The ad was skipped before reaching the end.");
				Analytics.Track(AnalyticsEventType.SaveProgress, "SavingProgress_Video_SKIPPED", (FindObjectOfType<GameManager>().levelIndex - 1).ToString());
				Continue();
				break;
		}
	}

	private void SaveProgress() {
		GameManager gameManager = FindObjectOfType<GameManager>();
		if (gameManager.isProCupMission) {
			UserInventory.SetMissionSavedProgression(gameManager.proCupID, gameManager.levelIndex);
		} else {
			UserInventory.SetMissionSavedProgression(UserInventory.GetCurrentAvatar(), gameManager.levelIndex);
		}
	}
}
