/*
 * Steps through the levels in m_Levels and rebuilds the scene for the current one. InitializeLevel
 * destroys what it spawned before, places the Radiance and player, spawns NPCs, the remember item
 * and finish point, resets the wall height and camera, and switches the matching m_Levels3D object
 * on. FinishLevel fades the screen, advances with NextLevel and calls InitializeLevel while the
 * screen is dark. RadianceController also calls InitializeLevel on restart. The remember item
 * pauses play through ActiveCurrentRemember, and UIRemember resumes it through
 * DeactiveCurrentRemember. m_Levels and m_Levels3D share indexes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    public List<GameLevel> m_Levels;
    public List<GameObject> m_Levels3D;

    private int m_CurrentLevelIndex;
    private GameLevel m_CurrentLevel;

    public RadianceController m_Radiance;

    private GameObject m_RememberItem;
    private GameObject m_FinishPoint;

    private GameObject m_Wall;

    public GameObject m_CameraController;
    /// <summary>
    /// Captured once in Start and restored by every InitializeLevel, so each level starts with the
    /// same camera position.
    /// </summary>
    private Vector3 m_CameraControllerPosition;

    [Header("Fade Panel")]
    public GameObject m_FadePanel;

    [Header("Remember UI")]
    public UIRemember m_UIRemember;

    /// <summary>
    /// Holds the NPCs spawned for the current level so the next InitializeLevel can destroy them.
    /// </summary>
    List<GameObject> m_NpcList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        m_CameraControllerPosition = m_CameraController.transform.position;
        // m_CurrentLevel must be set before InitializeLevel, which reads it throughout.
        SetCurrentLevel(0);
        m_CurrentLevelIndex = 0;
        InitializeLevel();
    }

    // Update is called once per frame
    void Update()
    {
        Input.GetMouseButtonDown(0);
    }

    public void SetCurrentLevel(int index)
    {
        // Only a null entry falls back to level 0; an index at or past the end of the list throws
        // before this test runs.
        if (m_Levels[index] != null)
        {
            m_CurrentLevel = m_Levels[index];
        }
        else
        {
            m_CurrentLevel = m_Levels[0];
        }
    }

    public void InitializeLevel()
    {
        for(int i = 0; i < m_NpcList.Count; i++)
        {
            Destroy(m_NpcList[i]);
        }

        // Destroy takes effect at the end of the frame, so clearing the list drops the references
        // while the objects still exist this frame.
        m_NpcList.Clear();

        m_Radiance.transform.position = m_CurrentLevel.m_RadiancePosition;
        m_Radiance.m_RadianceDirection = m_CurrentLevel.m_RadianceDirection;
        // The heading goes both to the controller field and to the Y Euler angle, because the
        // Radiance's Update moves it along transform.forward.
        m_Radiance.transform.eulerAngles = new Vector3(0.0f, m_CurrentLevel.m_RadianceDirection,0.0f);

        m_Radiance.m_Player.position = m_CurrentLevel.m_PlayerPosition;
        m_Radiance.m_Player.rotation = Quaternion.identity;

        for(int i = 0; i < m_CurrentLevel.m_NPCsPositions.Count; i++)
        {
            GameObject npc = Instantiate(m_CurrentLevel.m_NPCPrefab,
                m_CurrentLevel.m_NPCsPositions[i],
                Quaternion.identity);
            m_NpcList.Add(npc);
        }

        // The item and finish point scripts destroy themselves when reached, so these are
        // destroyed here only if they are still present.
        if (m_RememberItem != null)
        {
            Destroy(m_RememberItem);
        }

        if (m_FinishPoint != null)
        {
            Destroy(m_FinishPoint);
        }

        m_RememberItem = Instantiate(m_CurrentLevel.m_RememberItemPrefab,
            m_CurrentLevel.m_RememberItemPosition,
            Quaternion.identity);

        m_FinishPoint = Instantiate(m_CurrentLevel.m_FinishPointPrefab,
            m_CurrentLevel.m_FinishPointPosition,
            Quaternion.identity);

        // Resets the wall to y 1, undoing any OpenDoor from an earlier attempt.
        m_CurrentLevel.m_Wall.transform.position = new Vector3(m_CurrentLevel.m_Wall.transform.position.x, 1.0f, m_CurrentLevel.m_Wall.transform.position.z);

        m_CameraController.transform.position = m_CameraControllerPosition;

        // Earlier 3D levels are switched off and the current one on; later ones are left as they
        // are.
        for (int i = 0; i < m_CurrentLevelIndex; i++)
        {
            m_Levels3D[i].SetActive(false);
        }

        m_Levels3D[m_CurrentLevelIndex].SetActive(true);
    }

    public void NextLevel()
    {
        // No upper bound is checked here; SetCurrentLevel receives the raised index as is.
        m_CurrentLevelIndex++;
        SetCurrentLevel(m_CurrentLevelIndex);
    }

    public void FadeInOutNextLevel()
    {
        // The level swap happens only once the panel is fully opaque after 3 s, and the panel then
        // fades out over 3 s, so the change is hidden.
        m_FadePanel.GetComponent<Image>().DOFade(1.0f, 3.0f).OnComplete(() =>
        {
            NextLevel();
            InitializeLevel();
            m_FadePanel.GetComponent<Image>().DOFade(0.0f, 3.0f);
        }
            );
    }

    public void ActiveCurrentRemember()
    {
        m_Radiance.m_Player.GetComponent<PlayerController>().enabled = false;
        m_Radiance.enabled = false;
        m_UIRemember.gameObject.SetActive(true);
        // The level index picks the UIRemember child image at the same index.
        m_UIRemember.LoadRememberImage(m_CurrentLevelIndex);
    }

    public void DeactiveCurrentRemember()
    {
        m_Radiance.m_Player.GetComponent<PlayerController>().enabled = true;
        m_Radiance.enabled = true;
        m_UIRemember.gameObject.SetActive(false);
    }

    public void FadeCurrentRemember()
    {
        m_UIRemember.FadeCurrent(m_CurrentLevelIndex);
    }

    public void FinishLevel()
    {
        FadeInOutNextLevel();
    }

    public void OpenDoor()
    {
        float currentPosition = m_CurrentLevel.m_Wall.transform.position.y;
        // The target y is the negated height minus 0.2, so a wall reset to y 1 moves to -1.2 over
        // one second.
        m_CurrentLevel.m_Wall.transform.DOMoveY(-currentPosition -0.2f, 1.0f);
    }
}
