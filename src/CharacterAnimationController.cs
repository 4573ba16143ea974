/*
 * Plays sprite frame sequences on a renderer. Each action picks a frame list, a frame interval and
 * a step count, and repeats the same call on an optional child controller. Update shows one frame
 * per interval. A step count of -1 loops, and a positive count plays that many frames before
 * falling back to Idle. When one side's frames are missing, the other side's frames are reused
 * with flipX set. A change of left or right direction also runs a coroutine that squashes the x
 * scale as a turn effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum CharacterAnimationMovementDirection{
	left,
	right,
	forward,
	backwards,
	Max
}


public class CharacterAnimationController : MonoBehaviour {

	public SpriteRenderer targetRenderer;
    public Sprite icon;
    public Sprite[] idleFrames;

	public Sprite[] leftRunFrames;
	public Sprite[] rightRunFrames;
	public Sprite[] leftAttackFrames;
	public Sprite[] rightAttackFrames;
	public Sprite[] superShot;
	public Sprite[] celebrate;
	/// <summary>
	/// Receives every action call except Idle. Its own Update returns it to idle when its steps run
	/// out.
	/// </summary>
	[SerializeField] CharacterAnimationController child;
	public float frameInterval = .1f;
	List<Sprite> currentList;
	public int steps;
	public bool flip;
	public int currentIndex;
	public float frameTime;
	public CharacterAnimationMovementDirection movementDirection;

	public void RunLeft(){
		if(child){
			child.RunLeft();
		}
		frameInterval = 0.1f;
		currentIndex =0;
		// If neither run list is set, only the index and interval reset. currentList, steps and
		// flip keep their previous values.
		if(leftRunFrames!=null && leftRunFrames.Length>0){
			currentList = new List<Sprite>(leftRunFrames);
			steps = -1;
			flip = false;
		}
		else if(rightRunFrames!=null && rightRunFrames.Length>0){
			currentList = new List<Sprite>(rightRunFrames);
			steps = -1;
			flip = true;
		}
		// The turn effect plays only when the facing side actually changes.
		if(movementDirection !=CharacterAnimationMovementDirection.left){
			FlipSprite();
		}
		movementDirection = CharacterAnimationMovementDirection.left;
	}
	public void RunRight(){
		if(child){
			child.RunRight();
		}
		frameInterval = .1f;
		currentIndex =0;
		if(rightRunFrames!=null && rightRunFrames.Length>0){
			currentList = new List<Sprite>(rightRunFrames);
			steps = -1;
			flip = false;
		}
		else if(leftRunFrames!=null && leftRunFrames.Length>0){
			currentList = new List<Sprite>(leftRunFrames);
			steps = -1;
			flip = true;
		}
		if(movementDirection !=CharacterAnimationMovementDirection.right){
			FlipSprite();
		}
		movementDirection = CharacterAnimationMovementDirection.right;
	}	

	public void HitLeft(){
		if(child){
			child.HitLeft();
		}
		frameInterval = 0.075f;
		currentIndex =0;
		if(leftAttackFrames!=null && leftAttackFrames.Length>0){
			currentList = new List<Sprite>(leftAttackFrames);
			// Steps equal the frame count, so the attack plays once and then Update switches to
			// Idle.
			steps = leftAttackFrames.Length;
			flip = false;
		}
		else if(rightAttackFrames!=null && rightAttackFrames.Length>0){
			currentList = new List<Sprite>(rightAttackFrames);
			steps = rightAttackFrames.Length;
			flip = true;
		}
		if(movementDirection !=CharacterAnimationMovementDirection.left){
			FlipSprite();
		}
		movementDirection = CharacterAnimationMovementDirection.left;
	}
	public void HitRight(){
		if(child){
			child.HitRight();
		}
		frameInterval = .075f;
		currentIndex =0;
		if(rightAttackFrames!=null && rightAttackFrames.Length>0){
			currentList = new List<Sprite>(rightAttackFrames);
			steps = rightAttackFrames.Length;
			flip = false;
		}
		else if(leftAttackFrames!=null && leftAttackFrames.Length>0){
			currentList = new List<Sprite>(leftAttackFrames);
			steps = leftAttackFrames.Length;
			flip = true;
		}
		if(movementDirection != CharacterAnimationMovementDirection.right){
			FlipSprite();
		}
		movementDirection = CharacterAnimationMovementDirection.right;
	}

	public void Celebrate(){
		if(child){
			child.Celebrate();
		}
		frameInterval = .1f;
		currentIndex =0;
		if(celebrate!=null && celebrate.Length>0){
			currentList = new List<Sprite>(celebrate);
			// Four passes through the celebrate frames before returning to idle.
			steps = celebrate.Length*4;
			flip = false;
		}
	}
	public void SuperShot(){
		if(child){
			child.SuperShot();
		}
		frameInterval = .1f;
		currentIndex =0;
		if(superShot!=null && superShot.Length>0){
			currentList = new List<Sprite>(superShot);
			steps = superShot.Length;
			flip = false;
		}
	}
	public void Idle(){
		frameInterval = .1f;
		currentIndex =0;
		if(idleFrames!=null && idleFrames.Length>0){
			currentList = new List<Sprite>(idleFrames);
			steps = -1;
			flip = false;
		}
	}

	public	  void Update(){
		// A new frame is drawn only after the timer runs out. A steps value of 0 means a finite
		// sequence is finished.
		if(frameTime<=0 && steps!=0){
			
			// Wraps the index so looping lists start again from the first frame.
			if(currentIndex>= currentList.Count){
				currentIndex = 0;
			}
			targetRenderer.sprite = currentList[currentIndex];
			targetRenderer.flipX = flip;
			currentIndex++;
			if(steps>0){
				steps --;
			}
			// Adding the interval, rather than setting it, carries any overshoot forward: a
			// frameTime of -0.02 with interval 0.1 becomes 0.08.
			frameTime +=frameInterval;
		}
		if(steps ==0){
			Idle();
		}
		if(frameTime>0){
			frameTime-=Time.deltaTime;
		}
	}


	public void FlipSprite(){
		StartCoroutine(FlipSpriteInternal());
	}
	public IEnumerator FlipSpriteInternal(){
		float flipTime = 1f;
		Vector3 scale= transform.localScale;
		while (flipTime >0){
			// flipTime falls from 1 to 0 in about 0.2 s. PingPong of flipTime*2 moves scaleX from
			// 0, up to 2 at flipTime 0.5, and back to 0, whatever the saved scale was.
			float scaleX =Mathf.PingPong(flipTime*2, 1)*2;
			flipTime -= Time.deltaTime*5;
			transform.localScale = new Vector3 (scaleX, transform.localScale.y,transform.localScale.z);
			yield return new WaitForEndOfFrame();
		}
		// Restores the scale captured before the squash began.
		transform.localScale = scale;
	}
}
