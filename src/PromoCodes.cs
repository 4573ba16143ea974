/*
 * Promo code box that is kept only when a geolocation lookup returns the expected country;
 * otherwise the whole object is deactivated. A submitted code is sent as a POST with an empty JSON
 * body. A response without an error grants 1000 soft currency, and in every case the input is
 * reset and a status string is printed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoCodes : MonoBehaviour {
	[SerializeField] GameObject spinner;

	InputField input;

	IEnumerator Start() {
		Vector2 pos = GetComponent<RectTransform>().anchoredPosition;
		GetComponent<RectTransform>().anchoredPosition = new Vector2(-10000, 0); //For checking geolocalization we display this object in far away screen.
		WWW wwwGeoCheck = new WWW("http://geoip.service.example");
		yield return wwwGeoCheck;
		GetComponent<RectTransform>().anchoredPosition = pos;
		string result = wwwGeoCheck.text;
		if (!result.Contains("Argentina")) {
			DisableCodeInput();
		} else {
			// input is assigned only here, so Submit and RedeemCode depend on this branch having
			// run.
			input = GetComponentInChildren<InputField>();
		}
	}

	public void Submit() {
		// Empty input is ignored.
		if (input.text != string.Empty) {
			RedeemCode(input.text);
		}
	}
	public void PressOK() {
		Submit(); 
	}

	public void RedeemCode(string code) {
		// The input stays locked and the spinner visible until the request coroutine calls
		// ResetInput.
		input.interactable = false;
		spinner.SetActive(true);
		StartCoroutine(RedeemCodeCoroutine(code));
	}

	protected IEnumerator RedeemCodeCoroutine(string code) {
		byte[] postData = System.Text.Encoding.UTF8.GetBytes("{}");


		string prodUrl = "http://beta.api.giftpin.example/v2/giftpin/accounts";
		string origin = "/MT";
		// The code is appended directly into the URL path.
		WWW www = new WWW(prodUrl + "/YOUR_ACCOUNT_ID/redeem/" + code + origin, postData);

		yield return www;

		// Success means only that the request finished without an error; the response body is just
		// logged.
		bool success = www.error == null;
		Debug.Log(www.text);

		string statusText;
		if (success) {
			//The user received a response from our servers.
			statusText = "Éxito!";
			GetPrize();
		} else {
			statusText = "Código inválido";
		}
		ResetInput();
		ShowStatusPopup(statusText);
	}

	void ResetInput() {
		input.interactable = true;
		input.text = string.Empty;
		spinner.SetActive(false);
	}

	void ShowStatusPopup(string statusText) {
		print("showing promo popup with " + statusText);
	}

	void GetPrize() {
		UserInventory.GainSoftCurrency(1000);
	}

	void DisableCodeInput() {
		gameObject.SetActive(false);
	}
}
