/*
 * Store popup that pauses game time and rebuilds its product grid on each enable. Old buttons are
 * destroyed and one PurchaseButton is created per IAP product, or an unavailable notice is shown
 * when the store cannot be reached. Close resumes game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StoreUI : UIElement {
	[SerializeField] GameObject unavailable;
	[SerializeField] PurchaseButton buttonPrefab;
	[SerializeField] GridLayoutGroup content;
	[SerializeField] GameObject youpurchased;
	[SerializeField] LocalizedText youpurchasedText;

	void OnEnable() {
		TimeManager.PauseGameTime();
		StartCoroutine(OnEnableRT());
	}


	public void ShowPurchase(int coins) {
		youpurchased.SetActive(true);
		// The coin count becomes the format value of the purchase message.
		youpurchasedText.SetValues(coins);
	}

	public void HidePurchase() {
		youpurchased.SetActive(false);
	}

	public void Close() {
		TimeManager.UnPauseGameTime();
		Hide();
	}

	IEnumerator OnEnableRT() {
		youpurchased.SetActive(false);
		//Delete old buttons
		for (int i = content.transform.childCount - 1; i >= 0; i--) {
			Destroy(content.transform.GetChild(i).gameObject);
		}
		if (IAPManager.Instance.IsAvailable()) {
			unavailable.SetActive(false);
			foreach (Product item in IAPManager.Instance.GetProducts()) {
				var newItem = Instantiate(buttonPrefab);
				newItem.transform.SetParent(content.transform, false);
				newItem.SetProduct(item);
			}
			GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
			// The grid is switched off and turned back on after the frame ends. By then the
			// deferred Destroy of the old buttons has run, so it comes back with only the new
			// buttons.
			content.gameObject.SetActive(false);
			yield return new WaitForEndOfFrame();
			content.gameObject.SetActive(true);
		} else { //No hay conexion con los stores .. . 
			unavailable.SetActive(true);
		}
	}

	public void OnSettings() {
		UIController.Instance.ShowPopup(Popup.settings);
	}
}
