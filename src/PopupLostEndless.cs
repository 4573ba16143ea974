/*
 * Endless defeat popup that hides the top bar, shows how many levels were reached, and counts the
 * checkpoint reward down to zero. Continue, restart and main menu each show the top bar again and
 * close popups. All three rely on Show having stored topBar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupLostEndless : UIElement {

	public Text enemies;
	public Text Reward;

	TopBar topBar;
	public override void Show() {
		base.Show();
		topBar = FindObjectOfType<TopBar>();
		topBar.gameObject.SetActive(false);
		var manager = FindObjectOfType<GameManager>();
		enemies.text = manager.levelIndex.ToString();
		// The reward is read for the index one before the current level.
		Reward.text = manager.GetCheckpointReward(manager.levelIndex - 1).ToString();

		StartCoroutine(CountDownReward());
	}

	IEnumerator CountDownReward() {
		var manager = FindObjectOfType<GameManager>();
		int rewardInt = manager.GetCheckpointReward(manager.levelIndex - 1);
		float lerpValue = 0;

		// Each frame the value is lerped from its current value toward 0 with t equal to lerpValue
		// squared, so the drop speeds up. For example, 100 with lerpValue 0.01 gives 99. Once
		// lerpValue reaches 1, after about two seconds of game time, the value becomes 0 and the
		// loop ends.
		while (rewardInt > 0)
		{
			lerpValue += Time.deltaTime * 0.5f;
			rewardInt = Mathf.FloorToInt(Mathf.Lerp(rewardInt, 0, lerpValue*lerpValue));

			yield return new WaitForEndOfFrame();
			// The text is written after the yield, so the final frame shows 0.
			Reward.text = rewardInt.ToString();
		}
	}

	public void VideoContinue() {
		GameAdvertising.Show(HandleShowResult);
	}

	void HandleShowResult(GameAdvertisingResult result) {
		// Both a finished and a skipped ad continue the run; any other result leaves the popup
		// open.
		switch (result)
		{
			case GameAdvertisingResult.Success:
				Debug.Log("The ad was successfully shown.");
				Continue();
				break;
			case GameAdvertisingResult.Fail:
				Debug.Log("The ad was skipped before reaching the end.");
				Continue();
				break;
		}

	}
	public void Continue() {
		topBar.gameObject.SetActive(true);
		FindObjectOfType<GameManager>().StartNextLevel();
		UIController.Instance.ShowPopup(Popup.none);
	}
	public void Restart() {
		topBar.gameObject.SetActive(true);
		var manager = FindObjectOfType<GameManager>();
		manager.StartMission();
		UIController.Instance.ShowPopup(Popup.none);
	}
	public void BackToMenu() {
		topBar.gameObject.SetActive(true);
		UIController.Instance.ShowPopup(Popup.none);
		UIController.Instance.SetState(UIState.mainmenu);
	}

	public void OpenLeaderboards() {
		GameSocial.ShowLeaderboard();
	}
}
