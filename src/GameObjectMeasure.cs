/*
 * Runs in the editor as well as in play. When enabled, it merges the bounds of every child
 * renderer each frame, then centres and sizes the box collider from those bounds scaled by the
 * object's z scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameObjectMeasure : MonoBehaviour {

	public Bounds objectBounds;
	public Vector3 min;
	public Vector3 max;
	public bool calculateRealBounds;
	public BoxCollider boxCollider;
	public GameObject snapTo;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(calculateRealBounds){
			objectBounds = new Bounds();
			Renderer[] rendererList = GetComponentsInChildren<Renderer>();
			for (int i = 0; i < rendererList.Length; i++)
			{
				// Seeds from the first renderer, because a default Bounds sits at the origin and
				// would otherwise be enclosed too.
				if (i == 0)
					objectBounds = rendererList[i].bounds;
				objectBounds.Encapsulate(rendererList[i].bounds);
			}
			min = objectBounds.min;
			max = objectBounds.max;
		}
		Debug.DrawLine(objectBounds.min,objectBounds.max);
		// Divides by the z scale on every axis, and by the position offset to get local space.
		boxCollider.center = (objectBounds.center - transform.position)/transform.localScale.z;
		boxCollider.size = objectBounds.size/transform.localScale.z;
	}	
}
