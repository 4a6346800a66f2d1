/*
 * Renders this camera into m_RenderTexture1 and shows that texture on a quad, built on
 * P_BackRender, that fills the camera's view 50 units out. Start finds the plane, builds the quad
 * and then redirects the camera output. Update rebinds the texture every frame and fades the
 * NoiseEffect grain at 2 per second, with no hold threshold.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_ScreenFX2 : MonoBehaviour {
	public  RenderTexture		m_RenderTexture1;
	public  GameObject			m_pRenderPlane;
	public  float				m_PlaneDist;
	public	float				m_NoiseAmount;
	public	Camera				m_pCamera;
	public	bool				m_Which;
	
	public static C_ScreenFX2 m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this;
		 											  m_Which	= false; }
	
	// Use this for initialization
	void Start () {
		
		// SetBackPlane reads the camera and writes this plane's mesh, so both must be set first.
		m_pRenderPlane  = GameObject.Find( "P_BackRender" );
		m_pCamera		= camera;

		m_PlaneDist		= 10;
		SetBackPlane( 0.0f, 0.0f );
		
		m_NoiseAmount	= 0.0f;
		
		
		m_pCamera.targetTexture = m_RenderTexture1;
	}
	
	/// <summary>
	/// Positive zx and zy push every corner outward and negative values pull them in; Start passes
	/// 0 for an exact fit.
	/// </summary>
	void SetBackPlane( float zx, float zy ) {
		
		Vector3 ptt		= m_pCamera.ViewportToWorldPoint( new Vector3( 1, 1, 50 ) );
		ptt.x			+=	zx;
		ptt.y			+=	zy;
		Vector3 ptb		= m_pCamera.ViewportToWorldPoint( new Vector3( 0, 1, 50 ) );
		ptb.x			-=	zx;
		ptb.y			+=	zy;
		Vector3 pbt		= m_pCamera.ViewportToWorldPoint( new Vector3( 1, 0, 50 ) );
		pbt.x			+=	zx;
		pbt.y			-=	zy;
		Vector3 pbb		= m_pCamera.ViewportToWorldPoint( new Vector3( 0, 0, 50 ) );
		pbb.x			-=	zx;
		pbb.y			-= zy;
		
		// Two triangles from six unshared vertices: bottom-left, top-left, top-right, then
		// top-right, bottom-right, bottom-left, with UVs covering the full texture.
		Vector3[] vertices  = new Vector3[6];
		Vector2[] uvs		= new Vector2[6];
		int[] triangles		 = new int[6];
			
		vertices[0]		 = pbb;
		vertices[1]		 = ptb;
		vertices[2]		 = ptt;
		vertices[3]		 = ptt;
		vertices[4]		 = pbt;
		vertices[5]		 = pbb;
			
		uvs[0]			 = new Vector2( 0.0f, 0.0f );
		uvs[1]			 = new Vector2( 0.0f, 1.0f );
		uvs[2]			 = new Vector2( 1.0f, 1.0f );
		uvs[3]			 = new Vector2( 1.0f, 1.0f );
		uvs[4]			 = new Vector2( 1.0f, 0.0f );
		uvs[5]			 = new Vector2( 0.0f, 0.0f );
			
		triangles[0]	 = 0;
		triangles[1]	 = 1;
		triangles[2]	 = 2;
		triangles[3]	 = 3;
		triangles[4]	 = 4;
		triangles[5]	 = 5;
			
		// A new mesh is created on each call and assigned before its data is filled in.
		Mesh m			= new Mesh();
		m_pRenderPlane.GetComponent< MeshFilter >().mesh		= m;
			
		m.vertices		= vertices;
		m.uv			=  uvs;
		m.triangles		=  triangles;
	}
	
	// Update is called once per frame
	void Update () {
		m_pRenderPlane.renderer.material.SetTexture( "_MainTex", m_RenderTexture1 );
		
		if( m_NoiseAmount > 0.0f ) {
			m_NoiseAmount	-= 2.0f * Time.deltaTime;
			if( m_NoiseAmount < 0.0f ) {
				m_NoiseAmount	= 0.0f;
			}
			gameObject.GetComponent< NoiseEffect >().grainIntensityMax	= m_NoiseAmount;
		}
	}
}
