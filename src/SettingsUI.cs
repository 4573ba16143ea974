/*
 * Settings popup that pauses game time while open, fills its sliders from the current volumes, and
 * writes slider changes back to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : UIElement {
	public Slider musicSlider;
	public Slider effectsSlider;

	public void Close() {
		Hide();
	}

	public override void Show() {
		TimeManager.PauseGameTime();
		musicSlider.value = AudioManager.musicVolume;
		effectsSlider.value = AudioManager.fxVolume;
		base.Show();
	}

	public override void Hide() {
		TimeManager.UnPauseGameTime();
		base.Hide();
	}

	public void OnMusicVolumeChanged() {
		AudioManager.SetMusicAndAmbienVolume(musicSlider.value);
	}

	public void OnFxEfectsVolumeChanged() {
		AudioManager.SetFxVolume(effectsSlider.value);
	}

	public void SetLanguage(string v) {
		PlayerPrefs.SetString("language", v);
		// FindObjectsOfType returns only active objects; inactive LocalizedText components
		// re-localize in their own OnEnable.
		foreach (var item in FindObjectsOfType<LocalizedText>()) {
			item.Localize();
		}
	}
}
