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
    private bool col = false;
    private GameObject tem = null;
    private string Se;

    /// <summary>
    /// Start
    /// </summary>
    public void Start()
    {
        // The camera rig offset is fixed at start so the rig follows the player at that spacing.
        m_Offset = Camera.main.transform.parent.transform.position - transform.position;
    }
    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {
        GG.LookAt(transform);
        // A ray from the camera toward the player finds objects in between on the chosen layers.
        if (Physics.Raycast(new Ray(Camera.main.transform.position, GG.forward), out hit, Mathf.Infinity, layer))
        {
            if (hit.collider.name != "Player")
            {
                if (hit.collider.GetComponent<MeshRenderer>() != null)
                {
                    col = true;
                    // Setting material color makes a per-object material instance and halves
                    // alpha; the shader must support transparency to show it.
                    hit.collider.GetComponent<MeshRenderer>().material.color = GetAlpha(hit.collider.GetComponent<MeshRenderer>().material.color, 0.5f);
                    
                    // A different blocking object gives the last one its full alpha back.
                    if(tem != hit.collider.gameObject)
                    {
                        if(tem != null)
                            tem.GetComponent<MeshRenderer>().material.color = GetAlpha(tem.GetComponent<MeshRenderer>().material.color, 1.0f);
                        tem = hit.collider.gameObject;
                        Se = hit.collider.name;
                    }
                    else
                    {
                        tem = hit.collider.gameObject;
                    }
                }
            }
            else
            {
                col = false;
            }
        }
        // When the ray hits the player, the last faded object gets full alpha back.
        if (!col)
        {
            if (tem != null)
            {
                tem.GetComponent<MeshRenderer>().material.color = GetAlpha(tem.GetComponent<MeshRenderer>().material.color, 1.0f);
                tem = null;
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(GG.position, m_rigidbody.gameObject.transform.position);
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

        Vector3 m_NewVelocity = new Vector3(
            m_MoveX * m_MoveSpeed * Time.deltaTime,
            0f,
            m_MoveZ * m_MoveSpeed * Time.deltaTime
            );

        // Velocity is overwritten each physics step, so outside forces such as the pull last only
        // one step; FinishGame disables this script to stop the player.
        m_rigidbody.velocity = m_NewVelocity;

        m_Animator.SetFloat("Horizontal", m_MoveX);
        m_Animator.SetFloat("Vertical", m_MoveZ);

         // The camera rig follows here in FixedUpdate, after movement.
         Camera.main.transform.parent.transform.position = transform.position + m_Offset;
    }
    /// <summary>
    /// Change the alpha component of the original color to the new assigned one
    /// </summary>
    /// <param name="isColor"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private Color GetAlpha(Color isColor,float value)
    {
        Color newColor = isColor;
        newColor.a = value;
        return newColor;
    }
}
