/*
 * Drives a floor indicator that scales from startSize to endSize over showTime of game time and
 * destroys itself 0.2 s later. ShowSuccess and ShowFailure stop that animation, tint the target
 * green or red, and destroy the object after 0.2 s of game time.
 */
using UnityEngine;
using System.Collections;

public class TapIndicator : MonoBehaviour {

	public GameObject target;
	public float startSize;
	public float endSize;

	public SpriteRenderer indicatorBaseOk;
	public SpriteRenderer indicatorBaseFailInner;
	public SpriteRenderer indicatorBaseFailOuter;

	float totalTime;
	/// <summary>
	/// The ok ring is fixed at the size the target reaches when tapTime remains, marking where the
	/// window opens. With showTime 2 and tapTime 0.5 it sits 75% of the way from startSize to
	/// endSize. The fail rings mark the start and end sizes.
	/// </summary>
	public void Animate(float showTime ,float tapTime) {
		totalTime = showTime;
		indicatorBaseOk.transform.localScale = Vector3.one * Mathf.Lerp (startSize , endSize , (1.0f - (tapTime / totalTime)) );
		indicatorBaseFailOuter.transform.localScale = Vector3.one * (startSize  );
		indicatorBaseFailInner.transform.localScale = Vector3.one * (endSize  );
		StartCoroutine(AnimateInternal(showTime , tapTime ));
	}

	/// <summary>
	/// Each step waits a frame first, so the target first changes one frame in. StopAllCoroutines
	/// in the Show methods cancels this loop before its delayed Destroy is scheduled.
	/// </summary>
	IEnumerator AnimateInternal(float showTime , float tapTime) {
		float time = totalTime;
		while (time > 0) {
			yield return new WaitForEndOfFrame () ;
			time -= TimeManager.gameDeltaTime;
			target.transform.localScale = Vector3.one * Mathf.Lerp (startSize , endSize , (1.0f - (time / totalTime)) );

		}
		Destroy (gameObject , 0.2f );
	}

	public void ShowSuccess() {
		StopAllCoroutines();
		target.GetComponent<SpriteRenderer>().color = Color.green;
		StartCoroutine(AnimateSuccessInternal());
	}

	IEnumerator AnimateSuccessInternal() {
		float time = 0.2f;
		while (time > 0) {
			time -= TimeManager.gameDeltaTime;
			yield return new WaitForEndOfFrame () ;
		}
		Destroy (gameObject);
	}

	public void ShowFailure() {
		StopAllCoroutines();
		target.GetComponent<SpriteRenderer>().color = Color.red;
		StartCoroutine(AnimateFailureInternal());
	}

	IEnumerator AnimateFailureInternal() {
		float time = 0.2f;
		while (time > 0) {
			time -= TimeManager.gameDeltaTime;
			yield return new WaitForEndOfFrame () ;
		}
		Destroy (gameObject);
	}

	public void OnDestroy() {
		StopAllCoroutines();
	}


	
}
