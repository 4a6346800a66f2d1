/*
 * Fades the NoiseEffect grain intensity on this object toward zero at 2 per second once something
 * sets m_NoiseAmount.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_ScreenFX : MonoBehaviour {
	public RenderTexture		m_RenderTexture;
	public GameObject			m_pRenderPlane;
	public float				m_PlaneDist;
	public float				m_NoiseAmount;
	
	public static C_ScreenFX m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }
	
	// Use this for initialization
	void Start () {
		m_NoiseAmount	= 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if( m_NoiseAmount > 0.0f ) {
			// Amounts of 5 or more are held without decay; only values below 5 fade.
			if( m_NoiseAmount < 5.0f ) {
				m_NoiseAmount	-= 2.0f * Time.deltaTime;
			}
			if( m_NoiseAmount < 0.0f ) {
				m_NoiseAmount	= 0.0f;
			}
			gameObject.GetComponent< NoiseEffect >().grainIntensityMax	= m_NoiseAmount;
		}
	}
}
