/*
 * Animates floating text: the scale wobbles on a sine wave above a base size, alpha fades in and
 * then out, and the object destroys itself when its life runs out.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_TextEmote : MonoBehaviour {
	public float 	m_Life;
	public float 	m_Sizer;
	public Color 	m_Color;
	public float 	m_Col;
	public float 	m_Scaler;
	public float	m_Size2;

	// Use this for initialization
	void Start () {
		m_Life				= 2.0f;
		transform.localScale	= new Vector3( m_Sizer, m_Sizer, m_Sizer );
	}
	
	public void Init() {
		m_Scaler	= 0.0f;
		m_Life		= 2.0f;
		FaceCamera();
		m_Color		= new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		m_Sizer		= 0.0f;
		transform.localScale	= new Vector3( m_Sizer, m_Sizer, m_Sizer );
		m_Size2		=	0.0f;
	}
	
	void FaceCamera() {
	}
	
	// Update is called once per frame
	void Update () {
		m_Size2	= m_Scaler;
		
		float sval	= Time.realtimeSinceStartup;
		sval	*= 3.0f;
		sval	+= transform.position.y;
		// The wobble spans 0 to 0.1 and is phase-shifted by height, so labels at different y pulse
		// out of step.
		m_Sizer		= 1.0f * Mathf.Sin( sval );
		m_Sizer++;
		m_Sizer    /= 20;
		
		transform.localScale	= new Vector3( m_Sizer + m_Size2, m_Sizer + m_Size2, m_Sizer );
		// Alpha climbs from 0 at life 2 to 1 at life 1 and then falls; life drains at 0.4 and then
		// 0.3 per second, so a label lasts about 5.8 seconds.
		if( m_Life > 1.0f ) {
			m_Color.a		= 2.0f - m_Life;
		} else {
			m_Color.a		= m_Life;
		}
		m_Color.r		= m_Col;
		m_Color.g		= m_Col;
		m_Color.b		= m_Col;
		renderer.material.SetColor( "_Color", m_Color );
		if( m_Life > 1.0f  ) {
			m_Life		-= 0.4f * Time.deltaTime;
		} else {
			m_Life		-= 0.3f * Time.deltaTime;
		}
		if( m_Life < 0.0f ) {
			Destroy( transform.gameObject );
		}
	}
}
