/*
 * Sets up the main menu each time it is enabled. One frame later it applies the stored audio
 * volumes, starts the menu music, and shows the pro cup button with either its unlock cost or its
 * progress. Update keeps the pro cup's remaining time current and quits on Escape; the buttons
 * switch UI state or open popups.
 */
using System.Collections;
using System.Collections.Generic;
using GameBasics_NinjaNun;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuUI : MonoBehaviour {
	[SerializeField] LocalizedText casualProgress;
	[SerializeField] LocalizedText proProgressValue;
	[SerializeField] LocalizedText proCoinsToEnter;
	[SerializeField] Image proPrizeImage;
	[SerializeField] Text proTimeReaining;

	[SerializeField] GameObject proProgress;
	[SerializeField] GameObject proCost;
	[SerializeField] GameObject proButton;
	[SerializeField] GameObject casualButton;

	void OnEnable() {
		//clear override
		UserInventory.currentProCupOverride = null;

		StartCoroutine(EnableRT());


	}

	IEnumerator EnableRT() {
		yield return null;

		AudioManager.SetMusicAndAmbienVolume(AudioManager.musicVolume);
		AudioManager.SetFxVolume(AudioManager.fxVolume);
		AudioManager.PlayMusic(MusicClip.MainMusic);


		Cup cup = UserInventory.GetCurrentProCup();
		if (cup != null) {
			proButton.SetActive(true);


			bool unlocked = cup.IsUnlocked();
			proCost.SetActive(!unlocked);
			proProgress.SetActive(unlocked);

			if(!unlocked){
				// Only the first lock's amount is shown, and it is cast to int, so 250.7 becomes
				// 250.
				float cost = cup.locks[0].GetUnlockAmmount();
				proCoinsToEnter.SetValues((int)cost);
			}else{
				// Progress shows as a whole percentage with at least two digits: 0.05 gives "05",
				// 0.375 gives "38", and 1 gives "100".
				proProgressValue.SetValues((cup.NormalizedProgress() * 100).ToString("00"));
			}



			proPrizeImage.sprite = cup.GetAvatarRewardSprite();
		} else {
			proButton.SetActive(false);
		}

		// The casual button is shown only when a current casual cup exists.
		if (UserInventory.GetCurrentCasualCup() != null) {
			casualButton.SetActive(true);
		} else {
			casualButton.SetActive(false);
		}
	}

	public void Update() {
		Cup proCup = UserInventory.GetCurrentProCup();
		if (proCup != null) {
			proTimeReaining.text = proCup.GetRemainingTime();
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();

			Debug.Log("USER QUIT APPLICATION");
		}

	}

	public void PlayEndless() {
		GameManager gameManager = FindObjectOfType<GameManager>();
		// Endless play sets the config with false, then replaces currentMission with a new
		// EndlessMission built from the same properties.
		gameManager.SetCurrentMissionConfig(EndlessMission.GetEndlessMissionProperties(), false);
		gameManager.currentMission = new EndlessMission(EndlessMission.GetEndlessMissionProperties());
		UIController.Instance.SetState(UIState.gamePlay);
	}

	public void PlayCasual() {
		UIController.Instance.SetState(UIState.cuplistCasual);
	}

	public void PlayPro() {
		UIController.Instance.SetState(UIState.cuplistPro);
	}

	public void Settings() {
		UIController.Instance.ShowPopup(Popup.settings);
	}

	public void OpenAlbum() {
		UIController.Instance.SetState(UIState.album);
	}

	public void OpenStore() {
		UIController.Instance.ShowPopup(Popup.store);
	}

	public void LeaderBoards() {
		GameSocial.ShowLeaderboard();
	}
}
