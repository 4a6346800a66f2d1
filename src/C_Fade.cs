/*
 * The full-screen overlay, one in each scene. StartFade moves m_Color in a straight line to the
 * target over the given seconds (0 sets it at once); m_Done is false while it moves. Update puts
 * the colour on the overlay's material.
 */
using UnityEngine;

public class C_Fade : MonoBehaviour {
	public Color m_Color;
	public bool m_Done = true;
	private Color m_StartColor;
	private Color m_TargetColor;
	private float m_Duration;
	private float m_Elapsed;
	
	public static C_Fade m_Instance { get; private set; } 
	
	private void Awake() {
		m_Instance=this;
	}
	
	public void StartFade(Color target, float seconds) {
		m_StartColor = m_Color;
		m_TargetColor = target;
		m_Duration = seconds;
		m_Elapsed = 0;
		m_Done = false;
		if(seconds <= 0) {
			m_Color = target;
			m_Done = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_Done) {
			m_Elapsed += Time.deltaTime;
			float t = m_Elapsed/m_Duration;
			if(t >= 1.0f) {
				t = 1.0f;
				m_Done = true;
			}
			m_Color = new Color(m_StartColor.r+(m_TargetColor.r-m_StartColor.r)*t, m_StartColor.g+(m_TargetColor.g-m_StartColor.g)*t,
				m_StartColor.b+(m_TargetColor.b-m_StartColor.b)*t, m_StartColor.a+(m_TargetColor.a-m_StartColor.a)*t);
		}
		renderer.material.SetColor("_Color", m_Color);
	}
}
