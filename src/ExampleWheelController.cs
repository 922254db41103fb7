using UnityEngine;

/// <summary>
/// Torque is applied every frame from arrow keys, so the Rigidbody must exist before Start runs;
/// the attribute guarantees that.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // The physics default cap on spin is much lower; raising it to 100 lets the wheel reach
        // the speeds the shader value is scaled against.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
               
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
        }

        // This is a simple way of passing the angular velocity to the vertex shader by calling
        // SetFloat on a given property in the rotor material.
        //  -> *NOTE*
        //  Depending on your wheel mesh, you may need to invert the angle value. When the vehicle
        //  drives forward then the rotors should spin clockwise, when backward then counter-clockwise, if this is
        //  not the case for your mesh then just multiply by -1 to invert.
        float rotorVerticalDisplacement = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer)
        {
            // Reading .material creates a per-renderer material instance, so other renderers
            // sharing the asset are not affected.
            motionVectorRenderer.material.SetFloat(
                Uniforms._MotionAmount,
                Mathf.Clamp(rotorVerticalDisplacement, -0.25f, 0.25f)
             );
        }
    }
    static class Uniforms
    {
        /// <summary>
        /// Caching the property ID avoids a string lookup on every SetFloat call.
        /// </summary>
        internal static readonly int _MotionAmount       = Shader.PropertyToID("_MotionAmount");
    }
}
