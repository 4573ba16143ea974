/*
 * Scrolls the target renderer's texture offset one unit down in y over a given span of game time.
 * A static instance registered in Awake carries the coroutine, so Animate needs that object to
 * have awoken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSkyAnimator : MonoBehaviour {

	public Renderer target;
	public static GameSkyAnimator instance ;
	public void Awake() {
		instance = this ;
	}
	public static void Animate(float time ) {
		instance.StartCoroutine (instance.AnimateInternal(time));
	}

	/// <summary>
	/// The offset follows the elapsed fraction; halfway through, y is the start value minus 0.5.
	/// The loop ends without snapping to the final offset.
	/// </summary>
	IEnumerator AnimateInternal(float time ) {
		float totalTime = time;
		Vector2 targetPosition = target.material.mainTextureOffset;
		Vector2 startPosition = targetPosition ;
		targetPosition.y -=  1 ;
		while (time > 0) {
			target.material.mainTextureOffset = Vector2.Lerp (startPosition , targetPosition  , (1.0f - (time / totalTime)) );
			
			time -= TimeManager.gameDeltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
