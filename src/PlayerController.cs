/*
 * Drives the player from raw input axes in FixedUpdate and keeps the camera's parent at the offset
 * it had from the player at Start. Each Update aims GG at the player, casts a ray from the main
 * camera along GG's forward, and sets alpha 0.5 on the first non-player mesh it hits on layer.
 * m_FadedObject remembers that mesh, so its alpha returns to 1 when another object blocks the view
 * or the ray reaches the player.
 */
using UnityEngine;

/// <summary>
/// Player controller
/// </summary>
public class PlayerController : MonoBehaviour
{
    [Header("Components of the player")]
    [SerializeField] private float m_MoveSpeed;
    [SerializeField] private Rigidbody m_rigidbody;
    
    [SerializeField] private float m_MoveZ;
    [SerializeField] private float m_MoveX;
    [SerializeField] private Animator m_Animator;
    
    [Header("Components of the Camera")]
    [SerializeField] private Vector3 m_Offset;

    [SerializeField] private LayerMask layer;
    [SerializeField] private Transform GG;

    private RaycastHit hit;
    private bool m_ViewBlocked = false;
    private GameObject m_FadedObject = null;

    /// <summary>
    /// Start
    /// </summary>
    public void Start()
    {
        // Needs the main camera to have a parent; that parent, not the camera itself, is what Move
        // repositions.
        m_Offset = Camera.main.transform.parent.position - transform.position;
    }
    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {
        GG.LookAt(transform);
        // If the ray hits nothing, m_ViewBlocked keeps its old value, so a faded object stays
        // faded until the ray hits the player or another mesh.
        if (Physics.Raycast(new Ray(Camera.main.transform.position, GG.forward), out hit, Mathf.Infinity, layer))
        {
            if (hit.collider.name != "Player")
            {
                // A blocking collider without a MeshRenderer changes no state.
                if (hit.collider.GetComponent<MeshRenderer>() != null)
                {
                    m_ViewBlocked = true;
                    hit.collider.GetComponent<MeshRenderer>().material.color = GetAlpha(hit.collider.GetComponent<MeshRenderer>().material.color, 0.5f);
                    
                    // A different blocking object gives the last one its full alpha back.
                    if(m_FadedObject != hit.collider.gameObject)
                    {
                        if(m_FadedObject != null)
                            m_FadedObject.GetComponent<MeshRenderer>().material.color = GetAlpha(m_FadedObject.GetComponent<MeshRenderer>().material.color, 1.0f);
                        m_FadedObject = hit.collider.gameObject;
                    }
                    else
                    {
                        // For the same object as last frame, only the reference is kept.
                        m_FadedObject = hit.collider.gameObject;
                    }
                }
            }
            else
            {
                // A clear line to the object named Player is what lets the faded mesh be restored
                // below.
                m_ViewBlocked = false;
            }
        }
        if (!m_ViewBlocked)
        {
            if (m_FadedObject != null)
            {
                m_FadedObject.GetComponent<MeshRenderer>().material.color = GetAlpha(m_FadedObject.GetComponent<MeshRenderer>().material.color, 1.0f);
                m_FadedObject = null;
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Editor-only line from GG to the player's rigidbody, useful for checking the ray
        // direction.
        Gizmos.DrawLine(GG.position, m_rigidbody.transform.position);
    }

    /// <summary>
    /// FixedUpdate
    /// </summary>
    public void FixedUpdate()
    {
        Move();
    }

    public void SetNewPosition(Vector3 _newPosition)
    {
        gameObject.transform.position = _newPosition;
    }
    /// <summary>
    /// Move
    /// </summary>
    private void Move()
    {

        m_MoveZ = Input.GetAxisRaw("Vertical");
        m_MoveX = Input.GetAxisRaw("Horizontal");

        // Speed is multiplied by Time.deltaTime, which is the fixed step here: with m_MoveSpeed
        // 100, a step of 0.02 and full input, that is 2 units per second, and about 2.83 on a
        // diagonal because the axes are not normalised.
        Vector3 newVelocity = new Vector3(
            m_MoveX * m_MoveSpeed * Time.deltaTime,
            0f,
            m_MoveZ * m_MoveSpeed * Time.deltaTime
            );

        // Velocity is replaced every step, Y included, so any velocity from forces added
        // elsewhere, such as the Radiance pull, lasts only one physics step.
        m_rigidbody.velocity = newVelocity;

        m_Animator.SetFloat("Horizontal", m_MoveX);
        m_Animator.SetFloat("Vertical", m_MoveZ);

         // The camera follows during the physics step, at the offset taken in Start.
         Camera.main.transform.parent.position = transform.position + m_Offset;
    }
    /// <summary>
    /// Change the alpha component of the original color to the new assigned one
    /// </summary>
    /// <param name="color"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private Color GetAlpha(Color color,float value)
    {
        // Color is a struct, so only the returned copy carries the new alpha; callers assign it
        // back to the material.
        Color newColor = color;
        newColor.a = value;
        return newColor;
    }
}
