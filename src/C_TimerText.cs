/*
 * Shows the current audio bar number, jumping its scale to 0.2 whenever the number changes and
 * easing it back to 0.1.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_TimerText : MonoBehaviour {
	public float	m_FontSize;
	
	public static C_TimerText m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }
	
	// Use this for initialization
	void Start () {
		Reset();
	}
	
	public void SetText( int val ) {
		GetComponent< TextMesh >().text = val.ToString();
		m_FontSize	= 0.2f;
	}
	
	void Reset() {
	}
	
	// Update is called once per frame
	void Update () {
		// Comparing the text means SetText runs only on a change, and each change restarts the
		// pulse.
		if( GetComponent< TextMesh >().text != C_AudioManager.m_Instance.m_Bar.ToString() ) {
			SetText( C_AudioManager.m_Instance.m_Bar );
		}
		transform.localScale	= new Vector3( m_FontSize, m_FontSize, 1.0f );
		if( m_FontSize > 0.1f ) {
			m_FontSize		-= 0.3f * Time.deltaTime;
			if( m_FontSize < 0.1f ) {
				m_FontSize	= 0.1f;
			}
		}
	}
}
