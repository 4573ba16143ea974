/*
 * Fills a UI Text with the locale entry for its id and formats in any stored values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode, RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour {
	Text text;
	[SerializeField] string id;
	object[] values;

	public void SetValues(params object[] objs) {
		values = objs;
		Localize();
	}

	public string ID {
		get { return id; }
		set {
			id = value;
			Localize();
		}
	}

	void Awake() {
		text = GetComponent<Text>();
	}

	void Start() {
		Localize();
	}

	void OnEnable() {
		Localize();
	}

	public void Localize() {
		text.text = GameConfiguration.instance.localeConfiguration.GetText(ID);
		if (values != null) {
			// Values persist, so later ID changes and re-localizations reuse them. For example, an
			// entry containing {0} with SetValues(5) shows 5 in its place.
			text.text = String.Format(text.text, values);
		}
	}
}
