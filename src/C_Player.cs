/*
 * Turns mouse input into chain building: Start spawns ten chain objects, and each frame input goes
 * either to raycast selection of atoms or to starting the current chain's bang. A clicked atom
 * joins the current chain when its color matches the chain's last atom, with color 3 acting as a
 * wildcard. StartBanging hands the current chain off and advances round-robin to the next.
 * AddScore caps each gain, adds it to the score and to a note-gain meter, and when the meter
 * passes its threshold spawns a new atom on a free sequencer cell.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_Player:MonoBehaviour {
	public Camera m_pC_Camera;
	public GameObject m_ChainPrefab;
	public GameObject[] m_Chains;
	public C_Chain[] m_C_Chains;
	public int m_CurrentChain;
	public int m_NumChains;
	public int m_Banging;
	public int m_Score;
	public int m_Multiplier;
	public int m_ChainStep;
	public int m_NoteGain;
	public float m_NoteGainLevel;
	public bool m_TargetReached;
	public int m_BestChain;
	public int m_OneButton;

	public static C_Player m_Instance {
		get;
		private set;
	}
	/// <summary>
	/// Set in Awake so other components' Start and Update code can reach this player through the
	/// static property.
	/// </summary>
	private void Awake()					{ m_Instance		= this; }
	
	void Start () {
		m_OneButton	= 0;
		m_NumChains	= 10;
		m_CurrentChain = 0;
		
		// Both arrays are sized from m_NumChains, which NewBeat, Update and StartBanging all use
		// as their loop or wrap bound.
		m_Chains	= new GameObject[m_NumChains];
		m_C_Chains	= new C_Chain[m_NumChains];
		
		for( int i=0; i<m_NumChains; i++ ) {
			GameObject go = Instantiate( m_ChainPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			go.transform.parent = transform;
			go.name = "Chain" + i;
			m_Chains[i] = go;
			
			m_C_Chains[i] = m_Chains[i].GetComponent< C_Chain >();
			m_C_Chains[i].Init();
		}
		
		// Requires a scene object named P_Camera; TrySelect casts its rays through this camera.
		GameObject goCamera = GameObject.Find( "P_Camera" ).gameObject;
		m_pC_Camera			   = goCamera.GetComponent< Camera >();
		
		// A negative value lets Update handle input; any value of 0 or more skips the whole input
		// block.
		m_Banging		= -99;
		m_Score			=   0;
		m_Multiplier	=   1;
		m_ChainStep	=   1;
		
		m_NoteGain		= 0;
		// Threshold factor for the meter: at 2.0 a new atom spawns once the meter passes 18, and
		// 20 is then subtracted.
		m_NoteGainLevel	= 2.0f;
		
		m_TargetReached	= false;
		
		m_BestChain		=	0;
	}
	
	
	public void NewBeat() {
		for( int i=0; i<m_NumChains; i++ ) {
			m_C_Chains[ i ].BangNext();
		}
	}
	
	void Update() {
		// Read again every frame so a change to the saved mouse option applies at once.
		m_OneButton	= C_Persist.m_Instance.m_SaveData.m_Mouseoption;
		if( m_Banging > -1 ) {
		} else if( m_OneButton == 0 ) {
			if( Input.GetButton( "Fire1" ) ) {
				TrySelect( Input.mousePosition.x, Input.mousePosition.y, 0 );
			}
			if( Input.GetButton( "Fire2" ) ) {
				StartBanging();
			}
		} else if( m_OneButton == 1 ) {
			if( Input.GetButton( "Fire1" ) ) {
				TrySelect( Input.mousePosition.x, Input.mousePosition.y, 0 );
			} else if( m_Banging < 0 ) {
				StartBanging();
			}
		}
		
		// Chains are updated every frame, whichever input branch ran.
		for( int i=0; i<m_NumChains; i++ ) {
			m_C_Chains[ i ].UpdateChain();
		}
	}
	
	/// <summary>
	/// Round-robin hand-off: with 10 chains, index 9 wraps back to 0 after banging.
	/// </summary>
	void StartBanging() {
		m_C_Chains[ m_CurrentChain ].StartBanging();
		m_CurrentChain++;
		if( m_CurrentChain >= m_NumChains ) {
			m_CurrentChain = 0;
		}
	}
	
	public void AddScore( int adder ) {
		// Gains above 10 count as 10 for both the score and the meter.
		if( adder > 10 )	adder = 10;
		m_Score		+= adder;
		C_ScorePanel2.m_Instance.SetScore( m_Score );
		m_NoteGain	+= adder;
		// Example at level 2: meter 15 plus 5 gives 20, which passes 18, so 20 is subtracted to 0
		// and one atom spawns; only one spawn can happen per call.
		if( m_NoteGain > 9 * (int)m_NoteGainLevel ) {
			m_NoteGain	-= 10 * (int)m_NoteGainLevel;
			AddNoteAtom();
		}
		// Bar width is meter divided by level, times 0.8: a meter of 10 at level 2 gives an
		// x-scale of 4.0; needs an object named P_NoteGainBar.
		float ndiv	= m_NoteGain;
		ndiv	/= m_NoteGainLevel;
		GameObject go	= GameObject.Find( "P_NoteGainBar" ).gameObject;
		ndiv *= 0.8f;
		go.transform.localScale	= new Vector3( ndiv, 0.37f, 1.0f );
		
		// Shows the emote only once, the first time complexity reaches the current level's target
		// score.
		if( ! m_TargetReached && C_ComplexityText.m_Instance.m_Complexity >= C_LevelManager.m_Instance.ReturnLevel().m_TargetScore ) {
			C_TextEmoteManager.m_Instance.AddEmote( new Vector3( 8.0f, 5.0f, -0.2f ), "TARGET ACHIEVED!", 2.0f );
			m_TargetReached 	= true;
		}
	}
	
	void AddNoteAtom() {
		// Once the audio bar reaches 40 no atom spawns, though the caller has already drained the
		// meter.
		if( C_AudioManager.m_Instance.m_Bar >= 40 ) {
			return;	// Don't spawn too late
		}
		
		int bar, track;
		bar = track = 0;
		
		bool spawned	= false;
		
		// Retries random cells on a 16-bar by 9-track grid until it hits one whose sequence entry
		// is false.
		while( !spawned ) {
			bar		= Random.Range(  0, 16 );
			track	= Random.Range( 0, 9 );
			if( ! C_AudioManager.m_Instance.m_Sequence[ track, bar ] ) {
				spawned	= true;
			}
		}
		
		// The grid cell doubles as the world position: x is the bar and y the track.
		Vector3 epos = new Vector3( bar, track, 1.0f );
		
		C_ParticleManager.m_Instance.AddFx( epos, 4 );
		C_ParticleManager.m_Instance.AddFx( epos, 4 );
		C_ParticleManager.m_Instance.AddFx( epos, 4 );
		C_ParticleManager.m_Instance.AddFx( epos, 4 );
		C_ParticleManager.m_Instance.AddFx( epos, 4 );
		C_ParticleManager.m_Instance.AddFx( epos, 5 );
		C_AudioManager.m_Instance.PlayCoreAudio( 2, false );
		
		GameObject goPlacer	= GameObject.Find( "P_NotePlacer" ).gameObject;
		C_ParticleManager.m_Instance.AddFx( goPlacer.transform.position, 6 );

		Vector3 apos = new Vector3( bar, track, 1.0f );
		C_AtomManager.m_Instance.AddAtom( 8, apos, Vector3.zero );
	}
	
	void TryAddToChain( GameObject gob ) {
		C_Atom c_Atom	= gob.GetComponent< C_Atom >();
		// Atoms already in a chain and a full current chain are both rejected before any color
		// test.
		if( c_Atom.m_InChain )						return;
		if( m_C_Chains[ m_CurrentChain ].m_CurrChainLength >= 
		    m_C_Chains[ m_CurrentChain ].m_MaxChainLength ) {
			return;
		}
		
		int lastcolor;
		// An empty chain uses 3 as its last color, which the test below treats as a wildcard, so
		// any atom can start a chain.
		if( m_C_Chains[ m_CurrentChain ].m_CurrChainLength == 0 ) {
			lastcolor	= 3;
		} else {
			lastcolor	= m_C_Chains[ m_CurrentChain ].m_Chain[ m_C_Chains[ m_CurrentChain ].m_CurrChainLength - 1 ].GetComponent< C_Atom >().m_ColorType;
		}
		
		int atomcolor	= c_Atom.m_ColorType;
		Vector3 epos	= c_Atom.transform.position;	// Effect position
		epos.z			-=	0.1f;
		// Example: a last color of 1 accepts 1 or 3 and refuses 2, flagging the crosshair invalid;
		// a chain reaching length 2 plays effect 11.
		if( atomcolor == lastcolor || lastcolor == 3 || atomcolor == 3 ) {
			c_Atom.AddToChain();
			m_C_Chains[ m_CurrentChain ].AddAtom( gob );
			m_C_Chains[ m_CurrentChain ].m_CurrChainLength++;
			C_AudioManager.m_Instance.PlayCoreAudio( 1, false );
			C_ParticleManager.m_Instance.AddFx( epos, 9 + m_C_Chains[ m_CurrentChain ].m_CurrChainLength );
		} else {
			C_CrossHair.m_Instance.m_IsValid = false;
		}
	}
	
	void TrySelect( float fx, float fy, int button ) {
		GameObject go;
			Ray ray				 = m_pC_Camera.ScreenPointToRay( new Vector3( fx, fy, 0.0f ) );
			RaycastHit rayhit;
			// Rays reach 600 units, and only hits tagged Atom go on to TryAddToChain.
			if( Physics.Raycast( ray, out rayhit, 600 ) ) {
				go	= rayhit.transform.gameObject;
				if( go.tag == "Atom" ) {						// Clicked ON ATOM!
					TryAddToChain( go );
				}
			}
	}
}
