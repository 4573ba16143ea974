/*
 * Maps a normalized 2D point onto the floor collider's XZ bounds, using a cached scene lookup.
 */
using UnityEngine;

public class GameFloor : MonoBehaviour {

	public BoxCollider collider;
	private static GameFloor instanceCache;
	private static GameFloor instance {
		get {
			if(instanceCache == null){
				instanceCache = FindObjectOfType<GameFloor>();
			}
			return instanceCache;
		}
	}

	public static Vector3 GetTapPosition(Vector2 position){
		Vector3 tapPosition = Vector3.zero;
		tapPosition.x = Mathf.Lerp(instance.collider.bounds.min.x,instance.collider.bounds.max.x,position.x);
		// The y value is inverted: with z bounds from -3 to 3, y of 0 gives z 3 and y of 1 gives
		// -3.
		tapPosition.z = Mathf.Lerp(instance.collider.bounds.min.z,instance.collider.bounds.max.z, 1-position.y);
		return tapPosition;
	}
}
