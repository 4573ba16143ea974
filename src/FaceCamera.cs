/*
 * Each frame, also in edit mode, turns the object to match the main camera's orientation, then
 * restores its earlier Euler angle on every axis whose flag is false, so only the chosen axes
 * follow the camera. Camera.main needs a camera tagged MainCamera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FaceCamera : MonoBehaviour {

    public bool x;
    public bool y;
    public bool z;

    void Update()
    {
        Vector3 rot = transform.rotation.eulerAngles;
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward,
            Camera.main.transform.rotation * Vector3.up);
        if (!x) { 
            transform.rotation = Quaternion.Euler(rot.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
        if (!y) { 
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, rot.y, transform.rotation.eulerAngles.z);
        }
        if (!z) { 
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, rot.z);
        }
    }
}
