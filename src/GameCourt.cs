/*
 * Holds court scene settings, slides the court to a target over a given game-time duration, and
 * reports progress through animationTimeNormalized. Victory turns two optional objects on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCourt : MonoBehaviour {

    public GameObject showOnVictory;
    public GameObject hideOnVictory;

	public Texture skyTexture;
	public Transform begin;
	public Transform end;

	public Vector3 minCurveShaderValues;
	public Vector3 maxCurveShaderValues;
	public float animationTimeNormalized = 1;
	public float cameraHeight;
	public float cameraDistance;
	public float cameraAngle;
	public float skyScale;
	public Vector3 skyOffsetPosition;
	public void MoveToPosition(Vector3 target, float time){
		StartCoroutine(MoveToPositionInternal(target, time));
	}
 
	IEnumerator MoveToPositionInternal(Vector3 target, float totalTime){
		float animationTime = 0;
		animationTimeNormalized = totalTime;
		Vector3 startPosition = transform.position;
		// A total time of zero or less skips the loop, and the court snaps straight to the target.
		while(animationTime<totalTime){
			animationTimeNormalized = animationTime/totalTime;
			transform.position = Vector3.Lerp( startPosition,target,animationTimeNormalized);
			yield return new WaitForEndOfFrame();
			// Time is added after the yield, so the first frame draws the exact start position.
			animationTime +=TimeManager.gameDeltaTime;
		}
		animationTimeNormalized = 1;
		// Snaps to the target, because the last frame inside the loop stops short of progress 1.
		transform.position = target;
	}

    public void AnimateVictory()
    {
        if(showOnVictory != null)
            showOnVictory.SetActive(true);
        if (hideOnVictory != null)
            hideOnVictory.SetActive(false);
            
    }
}
