/*
 * Animates one sprite effect. Start calls Init, which copies m_Life into m_LifeMax and picks
 * rotation, spin, velocity, size and growth rate from m_Type. Update then advances those by
 * Time.deltaTime each frame and applies per-type extras. In the last second of life it sets the
 * material's _TintColor alpha to the remaining life, and it destroys the object once m_Life drops
 * below 0. Types 0 and 9 fly to P_ScoreBar in their last 4 seconds, where they add score and spawn
 * effect 3.
 */
using UnityEngine;

public class C_Particle : MonoBehaviour 
{

	/// <summary>
	/// Seconds left to live. It must already hold the full lifetime when Init runs, because Init
	/// copies it into m_LifeMax.
	/// </summary>
	public float m_Life;
	public float m_LifeMax;
	public Vector3 m_Vel;
	public float m_Rot,m_RotPlus;
	/// <summary>
	/// m_Sizer is the change per second of m_Size, which is the uniform X/Y scale.
	/// </summary>
	public float m_Sizer;
	public float m_Size;
	
	public Color m_Color;
	
	public int m_Type;
	
	void Start () 
	{
		Init();
	}
	
	public void Init()
	{
		m_LifeMax = m_Life;
		m_Rot = Random.Range(0,360);
		m_Color = new Color(1,1,1,1);
		if(m_Type == 0)
		{
			m_RotPlus = Random.Range(100,200);
			if(Random.value > 0.5)
				m_RotPlus *= -1;
			// Each component is 0.1 to 1.8 units per second, and the independent sign flips let
			// the particle drift into any quadrant.
			m_Vel = new Vector3(Random.Range(0.1f,1.8f),Random.Range(0.1f,1.8f),0);
			if(Random.value > 0.5)
				m_Vel.x *= -1;
			if(Random.value > 0.5)
				m_Vel.y *= -1;
			m_Size = Random.Range(0.5f,1);
			m_Sizer = -0.1f;
		}
		else if(m_Type == 1)
		{
			m_Rot = 180;
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = 0.1f;
			// Starts tiny and grows at 5 to 8 per second; Update then brakes this rate.
			m_Sizer = Random.Range(5f,8);
		}
		else if(m_Type == 2)
		{
			m_Rot = 0;
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = 8;
			m_Sizer = -5;
		}
		else if(m_Type == 3)
		{
			m_RotPlus = Random.Range(100,200);
			m_Vel = new Vector3(0,0,0);
			m_Size = 0.1f;
			m_Sizer = Random.Range(5f,8);
		}
		else if(m_Type == 4)
		{
			m_Rot = Random.Range(0,2);
			m_Rot = 1;
			m_Rot *= 30;
			m_RotPlus = Random.Range(100,200);
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = Random.Range(0.05f,0.1f);
			m_Sizer = Random.Range(2f,4);
		}
		else if(m_Type == 5)
		{
			// Stretches toward P_NotePlacer, using only the XY distance because z is matched.
			// Atan2 gives radians, converted to degrees, and the length is twice the distance. A
			// target 3 units to the right gives 0 degrees and size 6, which shrinks at 30 per
			// second to 0 in 0.2 seconds.
			GameObject notePlacer = GameObject.Find("P_NotePlacer").gameObject;
			Vector3 target = notePlacer.transform.position;
			target.z = transform.position.z;
			Vector3 diff = target - transform.position;
			m_Rot = Mathf.Atan2(diff.y,diff.x);
			m_Rot = m_Rot * ((180/Mathf.PI));
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = diff.magnitude*2;
			m_Sizer = -30;
			
		}
		else if(m_Type == 6)
		{
			m_Rot = 180;
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = 2;
			m_Sizer = Random.Range(-5f,-8);
			m_Sizer = 0;
		}
		
		
		//NOTE EXPLOSION
		else if(m_Type == 7)
		{
			m_RotPlus = Random.Range(100,200);
			if(Random.value > 0.5)
				m_RotPlus *= -1;
			m_Vel = new Vector3(Random.Range(0.1f,1.8f),Random.Range(0.1f,1.8f),0);
			if(Random.value > 0.5)
				m_Vel.x *= -1;
			m_Size = Random.Range(0.5f,1);
			m_Sizer = -0.1f;
		}
		else if(m_Type == 8)
		{
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			// Takes up to half a second off the life after m_LifeMax was copied, so particles of
			// this type fade and die at varied times.
			m_Life -= Random.Range(0f,0.5f);
			m_Size = 0;
			m_Sizer = Random.Range(5f,8);
		}
		
		//JUST NOTE SCORE
		
		else if(m_Type == 9)
		{
			m_RotPlus = Random.Range(100,200);
			if(Random.value > 0.5)
				m_RotPlus *= -1;
			m_Vel = new Vector3(Random.Range(0.1f,1.8f),Random.Range(0.1f,1.8f),0);
			if(Random.value > 0.5)
				m_Vel.x *= -1;
			if(Random.value > 0.5)
				m_Vel.y *= -1;
			m_Size = Random.Range(0.5f,1);
			m_Sizer = -0.1f;
		}

		//STAR FIELD
		else if((m_Type >= 10)&&(m_Type < 20))
		{
			m_Rot = 180;
			m_RotPlus = 0;
			m_Vel = new Vector3(0,0,0);
			m_Size = 0.1f;
			m_Sizer = 5;
		}
		//ROTATE PARTICLE
		else if(m_Type == 20)
		{
			m_Rot = 180;
			m_RotPlus = Random.Range(100,200);
			m_Vel = new Vector3(0,0,0);
			m_Size = 0.1f;
			m_Sizer = Random.Range(5f,8);
		}
		//NOTE LIGHT STAR
		else if(m_Type == 21)
		{
			m_Rot = Random.Range(0,360);
			m_RotPlus = Random.Range(-50,50);
			m_Vel = new Vector3(0,0,0);
			m_Size = Random.Range(0.05f,0.1f);
			// Integer overload of Random.Range, so the growth rate is 1 or 2.
			m_Sizer = Random.Range(1,3);
		}
	}
	
	void Update () 
	{
		m_Rot += m_RotPlus * Time.deltaTime;
		transform.eulerAngles = new Vector3(0,0,m_Rot);
		transform.position += m_Vel * Time.deltaTime;
		
		m_Size += m_Sizer * Time.deltaTime;
		
		transform.localScale = new Vector3(m_Size,m_Size,1);
		
		// Under 4 seconds of life, the velocity is re-aimed every frame at 20 units per second
		// toward the score bar. Within 0.2 units, life is set to 0, so this same frame sets alpha
		// 0 and the decrement below destroys it.
		if((m_Type == 0)&&(m_Life < 4))
		{
			GameObject scoreBar = GameObject.Find("P_ScoreBar");
			Vector3 target = scoreBar.transform.position - transform.position;
			
			if(target.magnitude < 0.2f)
			{
				m_Life = 0;
				// Type 0 adds 1 point here; the type 9 branch below adds 20.
				C_Player.m_Instance.AddScore(1);
				C_ParticleManager.m_Instance.AddFx(scoreBar.transform.position,3);
			}
			
			target = target.normalized;
			
			m_Vel = target * 20;
		}
		if(m_Type == 9)
		{
			if(m_Life < 4)
			{
			GameObject scoreBar = GameObject.Find("P_ScoreBar");
			Vector3 target = scoreBar.transform.position - transform.position;
			
			if(target.magnitude < 0.2f)
			{
				m_Life = 0;
				C_Player.m_Instance.AddScore(20);
				C_ParticleManager.m_Instance.AddFx(scoreBar.transform.position,3);
			}
			
			target = target.normalized;
			
			m_Vel = target * 20;
			}
		}
		
		if(m_Type == 1)
		{
			// Brakes growth by 10 per second squared while the rate is positive. A rate of 6 stops
			// after 0.6 seconds, adding about 1.8 to the size.
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
		}
		else if(m_Type == 2)
		{
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
			// Replaces the scale set above. The texture's Y scale grows with elapsed life
			// (m_LifeMax minus m_Life), and the offset follows m_Life.
			transform.localScale = new Vector3(1,9,1);
			renderer.material.SetTextureOffset("_MainTex",new Vector2(m_Life,m_Life));
			renderer.material.SetTextureScale("_MainTex",new Vector2(0,m_LifeMax - m_Life));
		}
		else if(m_Type == 3)
		{
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
		}
		else if(m_Type == 5)
		{
			// Keeps the beam length at 0 instead of letting it go negative.
			if(m_Size<0)
				m_Size=0;
			transform.localScale = new Vector3(m_Size,0.05f,1);
		}
		else if(m_Type == 8)
		{
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
		}
		else if((m_Type >= 10)&&(m_Type<20))
		{
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
		}
		else if(m_Type == 20)
		{
			if((m_Size > 0.1f)&&(m_Sizer > 0))
			{
				m_Sizer -= 10*Time.deltaTime;
			}
		}
		
		// In the last second, alpha equals the remaining life: 0.25 seconds left gives alpha 0.25.
		if(m_Life < 1)
		{
			m_Color = new Color(1,1,1,m_Life);
		}
		
		renderer.material.SetColor("_TintColor",m_Color);
		
		m_Life -= 1 * Time.deltaTime;
		if(m_Life < 0)
			Destroy(transform.gameObject);
	}
}
