using UnityEngine;

// Custom controller example that has custom motion vectors to avoid smearing
// on wheels when the kart is moving forward.
public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up arrow applies negative x torque, so forward rolling has negative angular x. The sign
        // is flipped below for that reason.
        if (ControlFreak2.CF2Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (ControlFreak2.CF2Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // This is entirely optionnal but prevents the wheels from "smearing" to
        // the back visually when moving forward (due to the camera also moving
        // forward at the same speed it appears as if the wheel is not moving at
        // all, while still exhibiting a high velocity which results in a very
        // strong motion blur)
        float motionAmount = -m_Rigidbody.angularVelocity.x / m_Rigidbody.maxAngularVelocity;

        // Wheels are using the built-in vector buffer writer
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
}
