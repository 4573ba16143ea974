/*
 * Moves and animates the player. Move starts a coroutine that walks toward a point at 13 units per
 * second of real time and snaps there when its time runs out or it comes within 0.5 units. HitBall
 * and SuperShot stop that walk where it stands before playing their animation.
 */
using UnityEngine;
using System.Collections;


public class PlayerController : MonoBehaviour {


	public CharacterAnimationController animationController;
	public void Move(Vector3 position , float time) {
		// RunLeft plays when the target has the greater x.
		if ( position.x > transform.position.x) {
			animationController.RunLeft ();
		} else {
			animationController.RunRight ();	
		}
		StopAllCoroutines();
		StartCoroutine (MoveInternal(position , time )) ;
	}

	/// <summary>
	/// A time of 0 or less skips the loop and teleports to the target. Example: from 2 units away,
	/// about 0.12 s of walking reaches the 0.5 cutoff, and the walk then snaps.
	/// </summary>
	IEnumerator MoveInternal(Vector3 position , float time ) {
		while (time > 0) {
			transform.position = Vector3.MoveTowards (transform.position , position , Time.deltaTime * 13);
			if (Vector3.Distance (transform.position , position) < 0.5f ) {
				time = 0 ;
			}
			time -=  Time.deltaTime ;
			yield return new WaitForEndOfFrame();	
		}
		transform.position = position ;
		animationController.Idle () ;
	}

	public void HitBall(Vector3 position) {
		StopAllCoroutines();
		if ( position.x > transform.position.x) {
			animationController.HitLeft ();
		} else {
			animationController.HitRight ();	
		}
	}

	public void SuperShot(Vector3 position) {
		StopAllCoroutines();
		animationController.SuperShot () ;
	}

	public void Idle() {
		animationController.Idle ();
	}

	public void Celebrate() {
		animationController.Celebrate ();
	}
}
