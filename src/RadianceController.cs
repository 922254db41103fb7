/*
 * Moves the Radiance forward along its facing every frame. While m_IsAttractingPlayer is set and
 * the game is active, it pulls the player and every registered NPC toward m_PointToAtract. NPCs
 * join the list when their collider, tagged Finish, enters this trigger. When the player gets
 * within m_MinLimitDistanceToAttract, a game-over chain runs: music stops, the level's memory
 * image is cleared, the panel fades in and out, and RestartSceneValues rebuilds the level through
 * LevelGenerator and restarts the music. m_ActiveGame blocks attraction from game over until that
 * restart finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RadianceController : MonoBehaviour
{
    public float m_Speed = 10.0f;
    private Vector3 m_StartPosition;
    private float m_StartDirection;
    [Header("Movement")]
    public float m_RadianceDirection;

    [Header("Attraction")]
    public bool m_IsAttractingPlayer;
    private Vector3 m_AttractionForce;
    public Transform m_PointToAtract;
    private float m_ForceConstant;
    public float m_ForceConstantMultiplier = 3.0f;
    public float m_MinLimitDistanceToAttract;
    public float m_MaxLimitDistanceToAttract;

    // List de los npc que entran
    private List<Transform> m_NPCs;

    public Transform m_Player;

    [Header("Game Over Panel")]
    public GameObject m_GameOverPanel;

    private Sequence mySequence;

    private LevelGenerator m_LevelGenerator;

    private bool m_ActiveGame = true;
    [SerializeField]
    private List<SoundtrackController> sounds;

    // Start is called before the first frame update
    void Start()
    {
        m_NPCs = new List<Transform>();
        m_StartPosition = transform.position;
        m_StartDirection = m_RadianceDirection;
        mySequence = DOTween.Sequence();
        m_LevelGenerator = FindObjectOfType<LevelGenerator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in units per second: m_Speed 10 at 60 fps moves about 0.17 units a frame.
        transform.position += transform.forward * m_Speed * Time.deltaTime;
        if(m_IsAttractingPlayer && m_ActiveGame)
        {
            AttractPlayer();
            AttractNPC();
        }
    }

    public void AttractPlayer()
    {
        // This 3D distance is overwritten below; only the projected value is used.
        float distance = Vector3.Distance(m_PointToAtract.position, m_Player.position);

        Vector2 forward = new Vector2(transform.forward.x, transform.forward.z); 
        Vector2 lineEnd = new Vector2(m_PointToAtract.position.x, m_PointToAtract.position.z) + forward * 100;
        Vector2 lineStart = new Vector2(m_PointToAtract.position.x, m_PointToAtract.position.z);
        Vector2 startToPlayer = new Vector2(m_Player.position.x, m_Player.position.z) - lineStart;
        Vector2 startToEnd = lineEnd - lineStart;

        // distance becomes the signed length of the player's XZ offset from the pull point along
        // the Radiance's forward, ignoring any sideways offset. With the point at the origin
        // facing +Z, a player at (5, 0, 3) gives 3, and one behind at (0, 0, -2) gives -2.
        distance = Vector2.Dot(startToEnd, startToPlayer) / startToEnd.magnitude;

        if (distance < m_MaxLimitDistanceToAttract)
        {
            // The pull grows as distance shrinks: with max 10 and multiplier 3, distance 4 gives
            // 18 and distance -2 gives 36, applied toward the point in 3D.
            m_ForceConstant = (m_MaxLimitDistanceToAttract - distance) * m_ForceConstantMultiplier;
            m_AttractionForce = Vector3.Normalize(m_PointToAtract.position - m_Player.position) * m_ForceConstant;
            m_Player.GetComponent<Rigidbody>().AddForce(m_AttractionForce);

            // Negative distances also pass this test, so being behind the point ends the game
            // whenever the min limit is positive.
            if (distance < m_MinLimitDistanceToAttract)
            {
                ActiveGameOverController();

                // Set right after the chain starts, so this branch runs only once until
                // RestartSceneValues clears the flag.
                m_ActiveGame = false;
                m_LevelGenerator.FadeCurrentRemember();
                StopMusic();
            }
        }
        else
        {
            m_ForceConstant = 0.0f;
        }
    }
    public void AttractNPC()
    {
        for (int i = 0; i < m_NPCs.Count; i++)
        {
            // NPCs use plain 3D distance and a fixed factor of 5 instead of the projection and
            // multiplier.
            float distance = Vector3.Distance(m_PointToAtract.position, m_NPCs[i].position);
            float forceConstantNPCs = 0.0f;

            if (distance < m_MaxLimitDistanceToAttract)
            {
                forceConstantNPCs = (m_MaxLimitDistanceToAttract - distance) * 5;
                Vector3 attractionForce = Vector3.Normalize(m_PointToAtract.position - m_NPCs[i].position) * forceConstantNPCs;
                m_NPCs[i].GetComponent<Rigidbody>().AddForce(attractionForce);

                if (distance < m_MinLimitDistanceToAttract)
                {
                    Destroy(m_NPCs[i].gameObject);
                    // A destroyed NPC leaves the list, so later frames do not reach it.
                    m_NPCs.RemoveAt(i);
                }
            }

        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Finish are registered as NPCs.
        if (other.transform.tag == "Finish")
        {
            m_NPCs.Add(other.transform);
        }
    }

    public void ActiveGameOverController()
    {
        m_GameOverPanel.SetActive(true);

        // The steps run in order: panel fades in over 3 s, first child text fades in over 2 s and
        // out over 2 s, panel turns black over 3 s, so the restart begins 10 s after game over.
        m_GameOverPanel.GetComponent<Image>().DOFade(1.0f, 3.0f).OnComplete(() =>
        {
            m_GameOverPanel.transform.GetChild(0).GetComponent<Text>().DOFade(1.0f, 2.0f).OnComplete(() =>
            {
                m_GameOverPanel.transform.GetChild(0).GetComponent<Text>().DOFade(0.0f, 2.0f).OnComplete(() =>
                {

                    // Color.black has alpha 1, so the panel stays opaque while it darkens.
                    m_GameOverPanel.GetComponent<Image>().DOColor(Color.black, 3.0f).OnComplete(() =>
                        {
                            RestartSceneValues();
                        }
                        );
                });
            });
        }
            );
    }

    public void RestartSceneValues()
    {
        for (int i = 0; i < m_NPCs.Count; i++)
        {
            Destroy(m_NPCs[i].gameObject);
        }

        // Registered NPCs are destroyed before InitializeLevel respawns the level's NPCs.
        m_NPCs.Clear();

        m_LevelGenerator.InitializeLevel();
        
        m_GameOverPanel.GetComponent<Image>().DOFade(0.0f, 3.0f).OnComplete(() =>
        {
            // After the 3 s fade the colour returns to transparent white, so the next game over
            // fades in white before darkening.
            m_GameOverPanel.GetComponent<Image>().color = GetAlpha.Zero();
            m_GameOverPanel.SetActive(false);
            // Attraction and music resume only once the panel is hidden.
            m_ActiveGame = true;
            StartMusic();
        }
        );
    }

    public void StopMusic()
    {
        for (var i = 0; i < sounds.Count; i++)
        {
            sounds[i].StopSound();
        }
    }

    public void StartMusic()
    {
        for (var i = 0; i < sounds.Count; i++)
        {
            // ResetSound restarts each soundtrack from its first clip with looping on.
            sounds[i].ResetSound();
        }
    }
}
