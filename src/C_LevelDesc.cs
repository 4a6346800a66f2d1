/*
 * One stage's data, set in the scene: its name, the notes that clear it, its tempo, its audio set
 * (9 sequencer rows, then 3 pads) and its background look.
 */
using UnityEngine;

public class C_LevelDesc : MonoBehaviour {
	public string m_LevelName;
	public int m_TargetScore;
	public float m_Tempo;
	public GameObject m_AudioSet;
	public GameObject m_pBGModelPrefab;
	public Color m_BGColor;
	public Color m_OverDriveColor;
	public Material m_BGPlaneMat;
	public Vector3 m_Plane1Rot;
	public Vector3 m_Plane2Rot;
	public Vector2 m_BGPlaneScroll;
}
