/*
 * Spins a wheel rigidbody from arrow-key input and feeds its spin rate to a shader property that
 * drives a motion effect.
 */
using UnityEngine;

// Applies wheel rotation
public class ExampleWheelController : MonoBehaviour {
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular velocity cap well above Unity's default so the wheel can spin fast.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update() {
        // Get input
        if (Input.GetKey(KeyCode.UpArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        } else if (Input.GetKey(KeyCode.DownArrow)) {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Calculate motion vectors
        var angularVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer) {
            // The x spin is negated and divided by 100, then clamped to ±0.25. For example, -40
            // rad/s gives 0.4, which is sent as 0.25.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
        }
    }

    static class Uniforms {
        /// <summary>
        /// Looked up once, so each frame sets the property by integer id instead of by name.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
