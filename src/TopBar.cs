/*
 * Enemy life bar pair in which a rise shows at once and a drop animates, with the front bar faster
 * than the back.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour {
	[SerializeField] Slider lifeBar;
	[SerializeField] Slider lifeBarBack;
	float targetValue = 1;

	public void SetEnemyLife(float v) {
		targetValue = Mathf.Clamp01(v);
		if (v > lifeBar.value) {
			lifeBar.value = v;
			lifeBarBack.value = v;
		}
	}


	public void Update() {
		// A drop from 1 to 0.4 takes 0.4 units of uiDeltaTime for the front bar at rate 1.5 and
		// 0.8 for the back bar at rate 0.75.
		lifeBar.value = Mathf.MoveTowards(lifeBar.value, targetValue, TimeManager.uiDeltaTime * 1.5f);
		lifeBarBack.value = Mathf.MoveTowards(lifeBarBack.value, targetValue, TimeManager.uiDeltaTime * 0.75f);
	}

	public void Pause() {
		UIController.Instance.ShowPopup(Popup.settings);
	}
}
