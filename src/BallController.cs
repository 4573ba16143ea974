/*
 * Flies the ball from a start to an end position over a set time, inside a coroutine. Each frame
 * the position is the straight-line point plus the shoot's offset at the same progress, and a
 * rotation axis is steered by the horizontal direction of travel. DoShoot stops any running flight
 * before starting a new one, so only one flight runs at a time. shooting and
 * BallProgressNormalized expose the flight state to other code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallController : MonoBehaviour {

	public const float BASE_SHOOT_TIME = 1f;
	public float shootTime;
	public float currentShootTime;
	private Shoot shoot;

	public Vector3 endPos;
	public Vector3 startPos;
	public bool shooting;
	public TrailRenderer trail;

	public RotateAxis ballRotation;
	private Vector3 targetBallRotation;
	private Vector3 oldPosition;

	/// <summary>
	/// Divides by shootTime, so the value only has meaning after DoShoot has set a nonzero time.
	/// </summary>
	public float BallProgressNormalized {
		get {
			return currentShootTime/shootTime;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}


	public void DoShoot (Shoot shoot, Vector3 startPos, Vector3 endPos){
		DoShoot(shoot,startPos,endPos,BASE_SHOOT_TIME);
	}
	public void DoShoot (Shoot shoot, Vector3 startPos, Vector3 endPos, float shootTime){
		this.endPos = endPos;
		this.startPos = startPos;
		this.shoot = shoot;
		this.shootTime = shootTime;
		// Stopping first means a new shot restarts from startPos instead of competing with an
		// earlier flight.
		StopAllCoroutines();
		StartCoroutine( DoShootRT() );
	}

	IEnumerator DoShootRT(){
		shooting = true;
		transform.position = startPos;
		trail.Clear();
		currentShootTime = 0f;
		AudioManager.PlayFx(FxClip.BallMoving);
		while(currentShootTime<shootTime)
		{
			oldPosition = transform.position;
			currentShootTime += TimeManager.gameDeltaTime;
			// Clamping makes the last frame use progress exactly 1, so the ball finishes at endPos
			// plus the shoot's end offset.
			if(currentShootTime>shootTime)
				currentShootTime = shootTime;
			Vector3 beeLinePos = Vector3.Lerp(startPos,endPos,currentShootTime/(shootTime));

			transform.position = beeLinePos + shoot.InterpolatePosition( ( currentShootTime/shootTime));
			if(transform.position.x < oldPosition.x){
				targetBallRotation = Vector3.forward*360f*2;
			}
			else{
				targetBallRotation = Vector3.forward*-360f*2;
			}
			// Eases the axis toward plus or minus 720 around forward, so a change of direction
			// blends over a few frames instead of snapping.
			ballRotation.axis = Vector3.Lerp(ballRotation.axis, targetBallRotation, Time.deltaTime*10);
			yield return new WaitForEndOfFrame();
		}
		ballRotation.axis = Vector3.zero;
		shooting = false;
	}
}
