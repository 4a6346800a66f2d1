/*
 * Shows the score as Fragments text and pulses it: each SetScore jumps the scale to 1.2, and
 * Update eases it back to 0.5.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_ScorePanel2 : MonoBehaviour {
	public float	m_FontSize;
	public float	m_IdealSize;
	
	public static C_ScorePanel2 m_Instance {
		get;
		private set;
	}
	private void Awake() { m_Instance = this; }
	
	
	// Use this for initialization
	void Start () {
		m_FontSize	= 1.0f;
		m_IdealSize	= 0.5f;
	}
	
	public void SetScore( int val ) {
		GetComponent< SpriteText >().Text	= "Fragments " + val;
		m_FontSize	= 1.2f;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale	= new Vector3( m_FontSize, m_FontSize, 1.0f );
		if( m_FontSize > m_IdealSize ) {
			// At 0.3 per second the drop from 1.2 to 0.5 takes about 2.3 seconds.
			m_FontSize	-= 0.3f * Time.deltaTime;
			if( m_FontSize < m_IdealSize ) {
				m_FontSize	= m_IdealSize;
			}
		}
	}
}
