/*
 * One player chain of up to 10 atoms, stored in the order they were added. StartBanging reverses
 * the links and points m_Banging at the last index. Each BangNext call from the player then clears
 * one atom, spawns effects, triggers special powers and raises the multiplier until the chain
 * empties. ClearChain marks atoms for destruction, while DropChain only releases them; UpdateChain
 * redraws the line through the links.
 */
using UnityEngine;

public class C_Chain : MonoBehaviour {
	
	public int m_MaxChainLength;
	public int m_CurrChainLength;
	public GameObject[] m_Chain;
	public int m_Banging; //which chain link is active
	public int m_Multiplier; //chain packet bonus
	
	/// <summary>
	/// Effect step from 1 to 10; reaching 10 counts toward the best chain.
	/// </summary>
	public int m_ChainStep;
	
	
	public C_LineDraw m_pC_LineDraw;

	void Awake () {
	}
	
	public void Init() {
		m_CurrChainLength = 0;
		m_MaxChainLength = 10;
		
		m_Chain = new GameObject[m_MaxChainLength];
		
		m_Banging = -1;
		
		m_pC_LineDraw = GetComponent<C_LineDraw>();
		m_pC_LineDraw.Init();
	}
	
	/// <summary>
	/// Does not advance m_CurrChainLength; the length must be raised separately for the atom to
	/// count.
	/// </summary>
	public void AddAtom(GameObject gob) {
		m_Chain[m_CurrChainLength] = gob;
	}
	
	public void ClearChain() {
		//tells atoms to die
		for(int c = 0; c < m_MaxChainLength; c++) {
			if(m_Chain[c] != null) {
				m_Chain[c].GetComponent<C_Atom>().m_ClearMe = true;
			}
		m_Chain[c] = null;
		}
		m_CurrChainLength = 0;
		m_Banging = -1;
	}
	
	public void DropChain() {
		//does not blow up, just cleanly clear
		for(int c = 0; c < m_MaxChainLength; c++) {
			if(m_Chain[c] != null) {
				m_Chain[c].GetComponent<C_Atom>().m_InChain = false;
			}
		m_Chain[c] = null;
		}
		m_CurrChainLength = 0;
		m_Banging = -1;
	}
	
	
	public void DrawChain() {
		// A line needs at least two points, so shorter chains erase the drawn line.
		if(m_CurrChainLength < 2) { m_pC_LineDraw.ClearMe(); return;}
		
		Vector3[] pos = new Vector3[m_CurrChainLength];
		
		for(int c = 0; c < m_CurrChainLength; c++) {
			pos[c] = m_Chain[c].transform.position;
		}
		m_pC_LineDraw.MakeLineList(pos);
				
	}
	
	/// <summary>
	/// Any null link within the active length, such as an atom destroyed elsewhere, clears the
	/// whole chain before it is drawn.
	/// </summary>
	public void UpdateChain() {
		
		for(int c = 0; c < m_CurrChainLength; c++) {
			if(m_Chain[c] == null) {
				//this link has been tampered with from outside class - clean this chain
				ClearChain();
			}
		}
		
		//good to go 
		DrawChain();
		
	}
	
	public void Update() {
	}
	
	/// <summary>
	/// Ignored while already banging or empty; a single atom is dropped without exploding.
	/// </summary>
	public void StartBanging() {
		
		if(m_Banging > -1) return; //tried to bang a bnging chain
		
		if(m_CurrChainLength < 1) { return; }//empty chain
		
		if(m_CurrChainLength < 2) {
			DropChain();return; //otherwise we have a trually empty chain
		}
		
		
		GameObject[] TempChain = new GameObject[m_MaxChainLength];

		
		for(int c = 0; c < m_MaxChainLength; c++) {
			TempChain[c] = null;	
		}
		
		for(int c = 0; c < m_CurrChainLength; c++) {
			TempChain[c] = m_Chain[c];
		}
		
		// Reverses the links: A, B, C becomes C, B, A and m_Banging starts at 2, so A, the first
		// atom added, explodes first.
		int flips = m_CurrChainLength;
		for(int c = 0; c < m_CurrChainLength; c++) {
			flips = flips-1;
			m_Chain[c] = TempChain[flips];
		}
		
		m_Banging = m_CurrChainLength-1;
		m_Multiplier = 1;
		m_ChainStep = 1;
	}
	
	public void BangNext() {
		//called at intervals from the player class
		
		//do a thing on the current one
		if(m_Banging == -1) {
			return;	
		}
		
		
		// A null link leaves m_Banging unchanged, and UpdateChain then finds it and clears the
		// chain.
		if(m_Chain[m_Banging] != null) {
			
			int type = m_Chain[m_Banging].GetComponent<C_Atom>().m_Type;
			
			// Types 5 and up carry powers that run before the atom is cleared.
			if(type >= 5) {
				ExplodeSpecials(type, m_Banging, m_Chain[m_Banging].transform.position);
			}
			
			m_Chain[m_Banging].GetComponent<C_Atom>().m_ClearMe = true;
			
			// Effect 1 spawns m_ChainStep times, effect 0 m_Multiplier times, plus one effect
			// numbered 9 + m_ChainStep: the first atom gives one of each plus effect 10, the
			// second two of each plus effect 11.
			for(int c = 5; c < 5+m_ChainStep; c++) {
			C_ParticleManager.m_Instance.AddFx(m_Chain[m_Banging].transform.position, 1);
			}
			for(int c = 0; c < m_Multiplier; c++) {
			C_ParticleManager.m_Instance.AddFx(m_Chain[m_Banging].transform.position, 0);
			}
			
			C_ParticleManager.m_Instance.AddFx(m_Chain[m_Banging].transform.position, 9+m_ChainStep);
			
			m_ChainStep++;
			if(m_ChainStep > 10)m_ChainStep = 10;
			
			
			m_Multiplier++;
			
			
			// The step reaches 10 from the ninth atom on, so the ninth and tenth atoms each add to
			// m_BestChain and the achievement counter.
			if(m_ChainStep == 10) {
				C_Player.m_Instance.m_BestChain++;
				C_Persist.m_Instance.AchievementChainCounter();
			}
			
			
			
			m_Banging -= 1;
			m_CurrChainLength -= 1;
			
			
			// After the last atom, ClearChain empties every slot and sets m_Banging back to -1,
			// overwriting -99.
			if(m_Banging == -1) {
				m_Banging = -99;
				ClearChain();
			}
			
			
		}		
		
	}
	



	
	/// <summary>
	/// Types 5, 6 and 7 trigger SlowDown, SpeedUp and Freeze with a caption. Type 8 writes a
	/// sequencer note. Types 10 to 12 split into four atoms of type 0 to 2 moving diagonally.
	/// Captions sit at z 1.
	/// </summary>
	private void ExplodeSpecials(int type, int which, Vector3 pos) {
		pos.z = 1;
		//special case - need type, banging which, and pos
		if(type == 5) {
			//slow down atom
			C_AudioManager.m_Instance.SlowDown();
			C_TextEmoteManager.m_Instance.AddEmote(pos, "Slow Down", 1.0f);
			C_AudioManager.m_Instance.PlayCoreAudio(4,false);
		}else if(type == 6) {
			//spped up atom
			C_AudioManager.m_Instance.SpeedUp();
			C_TextEmoteManager.m_Instance.AddEmote(pos, "Speed Up", 1.0f);
			C_AudioManager.m_Instance.PlayCoreAudio(4,false);
		}else if(type == 7) {
			//freeze atom
			C_AudioManager.m_Instance.Freeze();
			C_TextEmoteManager.m_Instance.AddEmote(pos, "Freeze", 1.0f);
			C_AudioManager.m_Instance.PlayCoreAudio(4,false);
		}else if(type == 8) {
			//GLARF atom!
			
			C_AudioManager.m_Instance.PlayCoreAudio(11,false);
			
			C_ParticleManager.m_Instance.AddFx(pos, 4);
			C_ParticleManager.m_Instance.AddFx(pos, 4);
			C_ParticleManager.m_Instance.AddFx(pos, 4);
			C_ParticleManager.m_Instance.AddFx(pos, 4);
			C_ParticleManager.m_Instance.AddFx(pos, 4);
			
		
			
			//convert to array indexing
			int xpos = (int)pos.x;
			int ypos = (int)pos.y;
			
			C_AudioManager.m_Instance.m_Sequence[ypos,xpos] = true;
			C_GridManager.m_Instance.m_pGridCellColor[xpos,ypos] = 1.0f;
			C_GridManager.m_Instance.CheckComplexity();
			
			C_Persist.m_Instance.AchievementNoteCounter();
			
		}else if(type >= 10 && type <= 12) {
			
			
			// Types 10 to 12 map to base types 0 to 2.
			int keeptype = type-10;
			C_AtomManager.m_Instance.AddAtom(keeptype, m_Chain[m_Banging].transform.position, new Vector3(-0.4f,-0.4f,0));
			C_AtomManager.m_Instance.AddAtom(keeptype, m_Chain[m_Banging].transform.position, new Vector3(0.4f,-0.4f,0));
			C_AtomManager.m_Instance.AddAtom(keeptype, m_Chain[m_Banging].transform.position, new Vector3(-0.4f,0.4f,0));
			C_AtomManager.m_Instance.AddAtom(keeptype, m_Chain[m_Banging].transform.position, new Vector3(0.4f,0.4f,0));
			C_AudioManager.m_Instance.PlayCoreAudio(4,false);
			
			
		}	
		
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
}
