/*
 * Spins a Rigidbody about its local x axis while the up or down arrow is held, and passes its spin
 * rate to a renderer's material as a motion amount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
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
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(
                new Vector3(-1f * acceleration, 0f, 0f), ForceMode.VelocityChange
            );
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(
                new Vector3(1f * acceleration, 0f, 0f), ForceMode.VelocityChange
            );
        }

        // Example: an angular velocity x of -50 gives 0.5, which the clamp below cuts to 0.25;
        // with the cap of 100 set in Start, this value stays within -1 to 1.
        float rotationsPerSecond = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(rotationsPerSecond, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
