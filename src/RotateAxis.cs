/*
 * Spins the object by axis degrees per second of game time, in local or world space.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateAxis : MonoBehaviour
{
    public bool local;

    public Vector3 axis;

	void Update ()
    {
        transform.Rotate(axis * TimeManager.gameDeltaTime, local?Space.Self:Space.World);
	}
}
