using UnityEngine;

public class Spinner : MonoBehaviour {
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		transform.Rotate(0, 0, Time.deltaTime * -500);
	}
}
