using UnityEngine;
#pragma warning disable 1591

public class C_Timer : MonoBehaviour {
	public float m_BarDivider;
	public int	m_Warning;
	
	public static C_Timer m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }
	
	// Use this for initialization
	void Start () {
		Reset();
	}
	
	void Reset() {
		m_Warning	= 0;
		float totalbars	= 10.0f;
		if( C_Persist.m_Instance != null ) {
			totalbars		= C_Persist.m_Instance.m_NumBars;
		}
		// 16 over the bar count, halved: with 10 bars the divider is 0.8, so bar 10 gives a width
		// of 8.
		m_BarDivider	=  16.0f / totalbars;
		m_BarDivider    /= 2;
	}
	
	// Update is called once per frame
	void Update () {
		float barwidth	= C_AudioManager.m_Instance.m_Bar;
		barwidth	*= m_BarDivider;
		
		// Like Reset, Update runs without C_Persist. In free play the bar is left at its current
		// scale.
		if( C_Persist.m_Instance == null || ! C_Persist.m_Instance.m_FreePlay ) {
			transform.localScale  = new Vector3( barwidth, 0.37f, 1.0f );
		}
	}
}
