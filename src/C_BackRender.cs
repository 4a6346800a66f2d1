/*
 * Tints the background with the level's main color scaled by m_Blur, which effects raise and which
 * decays back to 0.4 at 0.05 per second. For example, after a pitch change sets 0.7, it takes six
 * seconds to return to 0.4.
 */
using UnityEngine;

public class C_BackRender : MonoBehaviour {
	public Color m_MainColor;
	public Color m_CurrColor;
	public Color m_OverDriveColor;
	public float m_Blur;
	public float m_NormalBlur;
	public GameObject m_pOverdriveText;
	
	public static C_BackRender m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		m_NormalBlur = 0.4f;
		m_Blur = m_NormalBlur;
		m_CurrColor = m_MainColor;
		Reset();
	}
	
	public void Reset() {
		m_MainColor = C_LevelManager.m_Instance.ReturnLevel().m_BGColor;
		m_OverDriveColor = C_LevelManager.m_Instance.ReturnLevel().m_OverDriveColor;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The three-argument Color keeps alpha at 1, so only brightness follows m_Blur.
		m_CurrColor = new Color(m_Blur*m_MainColor.r,m_Blur*m_MainColor.g,m_Blur*m_MainColor.b);
		
		
		renderer.materials[1].SetColor("_TintColor", new Color(0,0,0));
		renderer.material.SetColor("_TintColor", m_CurrColor);
		if(m_Blur > m_NormalBlur) {
			m_Blur -= 0.05f*Time.deltaTime;
			if(m_Blur < m_NormalBlur){
				m_Blur = m_NormalBlur;
			}
		}
	}
}
