/*
 * Scrolls a background plane's texture offset at a per-level rate. Reset first applies the level's
 * material and one of two rotations: m_ID 1 gets the second rotation and any other value the
 * first.
 */
using UnityEngine;

public class C_BGPLane : MonoBehaviour { 
	public Vector3 m_Vel;
	public Vector3 m_Scaler;
	
	public Vector2 m_TexOffset;
	public Vector2 m_TexScroll;
	
	public int m_ID;
	
	// Use this for initialization
	void Start () {
		m_TexOffset = new Vector2(0,0);
		Reset();
	}
	
	public void Reset() {
		renderer.material = C_LevelManager.m_Instance.ReturnLevel().m_BGPlaneMat;
		if(m_ID == 1) {
			transform.eulerAngles = C_LevelManager.m_Instance.ReturnLevel().m_Plane2Rot;
		}else {
			transform.eulerAngles = C_LevelManager.m_Instance.ReturnLevel().m_Plane1Rot;
		}
		m_TexScroll = C_LevelManager.m_Instance.ReturnLevel().m_BGPlaneScroll;
	}
	
	// Update is called once per frame
	void Update () {
		// The offset is applied before it advances, so the material shows the previous frame's
		// value.
		renderer.material.SetTextureOffset("_alpha", m_TexOffset);
		m_TexOffset.x += m_TexScroll.x*Time.deltaTime;
		m_TexOffset.y += m_TexScroll.y*Time.deltaTime;
	}
}
