/*
 * Shows one cell of an 8 by 8 sprite sheet on this renderer and eases its uniform scale toward
 * m_TargetScale.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_SpriteTexture : MonoBehaviour {
	public float	m_SpriteSize;
	public float	m_SubTex;
	public float	m_Scaler;
	public float	m_TargetScale = 1.0f;

	// Use this for initialization
	void Start () {
		m_SpriteSize		= 0.125f;
		renderer.material.SetTextureScale( "_MainTex", new Vector2( m_SpriteSize, m_SpriteSize ) );
		
		m_Scaler			= 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
			
		// Moves 1 unit per second and snaps to the target once within 0.1 of it, so the scale
		// settles instead of overshooting back and forth.
		if( m_Scaler > m_TargetScale + 0.1f ) {
			m_Scaler	-= 1.0f * Time.deltaTime;
		} else if( m_Scaler < m_TargetScale - 0.1f ) {
			m_Scaler	+= 1.0f * Time.deltaTime;
		} else {
			m_Scaler	= m_TargetScale;
		}
		
		transform.localScale  = new Vector3( m_Scaler, m_Scaler, m_Scaler );
	}

	public void SetSprite( int which ) {
		m_SubTex			= which;
		Vector2 uvofs;
		uvofs				= new Vector2( 0, 0 );
		// Example: sprite 19 is row 2, column 3, which gives the offset (0.375, 0.25).
		uvofs.y				= (int)( m_SubTex / 8 );
		uvofs.x				= (int)( m_SubTex - ( uvofs.y * 8 ) );
		uvofs.y				*= m_SpriteSize;
		uvofs.x				*= m_SpriteSize;
		renderer.material.SetTextureOffset( "_MainTex", uvofs );
	}
	
}
