/*
 * Holds one level's layout, read by LevelGenerator: prefabs, spawn positions for the player,
 * Radiance, NPCs, remember item and finish point, the door wall, and the Radiance heading in
 * degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour
{
    public GameObject m_NPCPrefab;
    public List<Vector3> m_NPCsPositions;

    public GameObject m_RememberItemPrefab;

    public GameObject m_FinishPointPrefab;

    public GameObject m_Wall;

    public Vector3 m_PlayerPosition;
    public Vector3 m_RadiancePosition;
    public Vector3 m_RememberItemPosition;
    public float m_RadianceDirection;

    public Vector3 m_FinishPointPosition;

}
