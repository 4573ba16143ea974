/*
 * Defeat popup that either restarts the mission on the existing GameManager or returns to the main
 * menu, closing the popup in both cases.
 */
using UnityEngine;

public class PopupLost : UIElement {

	public void Restart() {
		var manager = FindObjectOfType<GameManager>();
		manager.StartMission();
		UIController.Instance.ShowPopup(Popup.none);
	}
	public void BackToMenu() {
		UIController.Instance.ShowPopup(Popup.none);
		UIController.Instance.SetState(UIState.mainmenu);
	}
}
