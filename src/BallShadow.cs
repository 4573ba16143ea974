/*
 * Keeps a shadow on the ground under its parent ball, turning with the rotator and shrinking as
 * the ball rises.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BallShadow : MonoBehaviour
{
    public Transform rotator;

	// Update is called once per frame
	void Update ()
    {
        Vector3 position = transform.parent.position;
        position.y = 0;
        transform.position = position;
        transform.rotation = Quaternion.Euler(0, -rotator.rotation.eulerAngles.z, 0);
        // Scale is 5/(5+height), so it is 1 on the ground and 0.5 at height 5.
        transform.localScale = Vector3.one * (5 / (5 + transform.parent.position.y));
    }
}
