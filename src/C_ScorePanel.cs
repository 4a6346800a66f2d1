/*
 * Places a GUIText at the score bar's viewport position, then eases its font size back down to 75
 * whenever something enlarges it.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_ScorePanel : MonoBehaviour {
	public GUIText	m_GUIText;
	public float	m_FontSize;

	public static C_ScorePanel m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }
	
	// Use this for initialization
	void Start () {
		m_GUIText = GetComponent< GUIText >();
		m_FontSize	= 75.0f;
		
		GameObject goScoreBar	= GameObject.Find( "P_ScoreBar" );
		Vector3 barpos	= goScoreBar.transform.position;
		Camera cam		= GameObject.Find( "P_Camera" ).camera;
		transform.position  = cam.WorldToViewportPoint( barpos );
	}
	
	// Update is called once per frame
	void Update () {
		m_GUIText.fontSize	= (int)m_FontSize;
		// Shrinks 20 points per second, so 95 returns to 75 in one second, clamped so it never
		// ends below 75.
		if( m_FontSize > 75.0f ) {
			m_FontSize	-= 20.0f * Time.deltaTime;
			if( m_FontSize < 75.0f ) {
				m_FontSize	= 75.0f;
			}
		}
	}
}
