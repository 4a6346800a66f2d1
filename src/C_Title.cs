/*
 * Cycles the material tint with three sine waves of different speeds and slowly scrolls the main
 * texture sideways.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_Title : MonoBehaviour {
	public float	m_R;
	public float	m_G;
	public float	m_B;
	public Color	m_Color;

	// Use this for initialization
	void Start () {
		m_R = 1.0f;
		m_G = 1.0f;
		m_B = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		float phase 		 = Time.realtimeSinceStartup;
		phase	/= 10.0f;
		// Each channel swings between -0.5 and 0.5, with periods of about 63, 31 and 13 seconds.
		m_R		 = Mathf.Sin( phase );
		m_R		/= 2.0f;
		phase 		 = Time.realtimeSinceStartup;
		phase	/= 5.0f;
		m_G		 = Mathf.Sin( phase );
		m_G		/= 2.0f;
		phase 		 = Time.realtimeSinceStartup;
		phase	/= 2.0f;
		m_B		 = Mathf.Sin( phase );
		m_B		/= 2.0f;
		
		m_Color.r = m_R;
		m_Color.g = m_G;
		m_Color.b = m_B;
		m_Color.a = 1.0f;
		renderer.material.SetColor( "_TintColor", m_Color );
		phase	 = Time.realtimeSinceStartup;
		// The texture offset advances by one full width every 500 seconds.
		phase	/= 500.0f;
		renderer.material.SetTextureOffset( "_MainTex", new Vector2( phase, 0.0f ) );
	}
}
