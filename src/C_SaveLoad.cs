/*
 * Stores the shared SaveData held on the P_Persist object in PlayerPrefs and reads it back, using
 * per-index keys for ten names, scores and lock flags plus three single values. SaveData takes the
 * current data from C_Persist before writing; LoadData fills a local buffer and then hands it to
 * C_Persist. Update keeps searching for P_Persist until found; while it is missing SaveData
 * returns early, and LoadData still reads but skips the hand-off. A debug button panel, drawn only
 * when C_Persist enables it, triggers these and other C_Persist actions.
 */
using UnityEngine;
#pragma warning disable 1591

public class SaveData {
	public int[]	m_Scores;
	public string[]	m_Names;
	public int[]	m_Locked;
	public int		m_Mouseoption;
	public int[]	m_Achievements;
	public int		m_NumTotalNotes;
	public int		m_NumTotalMaxChains;

	/// <summary>
	/// Each array holds ten entries, one per level index; the save and load loops run over exactly
	/// ten.
	/// </summary>
	public SaveData() {
		m_Scores			= new int[10];
		m_Names				= new string[10];
		m_Locked			= new int[10];
		m_Mouseoption		= 0;
		m_Achievements		= new int[10];
		m_NumTotalNotes		= 0;
		m_NumTotalMaxChains	= 0;
	}
}
public class C_SaveLoad : MonoBehaviour{
	private Rect				_Save;
	private Rect				_Load;
	private Rect				_SaveMSG;
	private Rect				_LoadMSG;
	private Rect				_Reset;
	private Rect				_Unlock;
	private Rect				_Demo;
	private Rect				_UnlockHalf;
	
	public GameObject			_pDataHolder;
	
	private SaveData			m_MySaveData;
	public bool					m_ShowDebug;

	public static C_SaveLoad m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }

	// Use this for initialization
	void Start () {
		// Debug buttons stacked 20 pixels apart down the left edge.
		_Save		= new Rect(10,20,100,20);
		_Load		= new Rect(10,40,100,20);
		_Reset		= new Rect(10,60,100,20);
		_Unlock		= new Rect(10,80,100,20);
		_Demo		= new Rect(10,100,100,20);
		_UnlockHalf = new Rect(10,120,100,20);
		
		// LoadData writes into this instance, so it must be created before any load.
		m_MySaveData	= new SaveData();
		
		m_ShowDebug		= false;
	}

	// Update is called once per frame
	void Update () {
		if( _pDataHolder == null ) {
			_pDataHolder	= GameObject.Find( "P_Persist" );
		}
	}
	
	public void SaveData() {
		if( _pDataHolder == null ) {
			return;
		}
		// Takes C_Persist's own SaveData object by reference, so exactly what the game currently
		// holds is written.
		m_MySaveData		= _pDataHolder.GetComponent< C_Persist >().m_SaveData;
		
		string varname;
		// Keys are a name plus the index, e.g. PlayerName3, LevelScore3 and Locked3 for level 3.
		for( int i=0; i<10; i++ ) {
			varname		= "PlayerName" + i;
			PlayerPrefs.SetString( varname, m_MySaveData.m_Names[ i ] );
			varname		= "LevelScore" + i;
			PlayerPrefs.SetInt( varname, m_MySaveData.m_Scores[ i ] );
			varname		= "Locked" + i;
			PlayerPrefs.SetInt( varname, m_MySaveData.m_Locked[ i ] );
		}
		
		PlayerPrefs.SetInt( "MouseOption", m_MySaveData.m_Mouseoption );
		
		PlayerPrefs.SetInt( "TotalNotes",		m_MySaveData.m_NumTotalNotes );
		PlayerPrefs.SetInt( "TotalMaxChains",	m_MySaveData.m_NumTotalMaxChains );
	}
	
	public void LoadData() {
		// SaveData writes every key together, so with no Locked0 nothing was saved yet and the
		// defaults that C_Persist.Start set stay.
		if( !PlayerPrefs.HasKey( "Locked0" ) ) {
			return;
		}
		string varname;
		for( int i=0; i<10; i++ ) {
			varname		= "PlayerName" + i;
			m_MySaveData.m_Names[ i ] = PlayerPrefs.GetString( varname );
			varname		= "LevelScore" + i;
			m_MySaveData.m_Scores[ i ] = PlayerPrefs.GetInt( varname );
			varname		= "Locked" + i;
			m_MySaveData.m_Locked[ i ] = PlayerPrefs.GetInt( varname );
		}
		// These keys must match the ones SaveData writes; a missing key reads back as the
		// PlayerPrefs default.
		m_MySaveData.m_Mouseoption = PlayerPrefs.GetInt( "MouseOption" );
		
		m_MySaveData.m_NumTotalNotes		= PlayerPrefs.GetInt( "TotalNotes" );
		m_MySaveData.m_NumTotalMaxChains	= PlayerPrefs.GetInt( "TotalMaxChains" );
		
		if( _pDataHolder == null ) {
			return;
		}
		// C_Persist then holds the same object as this buffer, so later edits through either are
		// shared.
		_pDataHolder.GetComponent< C_Persist >().m_SaveData		= m_MySaveData;
	}
	
	void OnGUI() {
		// Nothing is drawn until C_Persist exists and its debug flag is on; each button acts on
		// the frame it is clicked.
		if( C_Persist.m_Instance == null ) {
			return;
		}
		if( !C_Persist.m_Instance.m_ShowDebug ) {
			return;
		}
		
		if( GUI.Button(_Load, "Load") ) {
			LoadData();
		}
		if( GUI.Button(_Save, "Save") ) {
			SaveData();
		}
		
		if( GUI.Button(_Reset, "Reset") ) {
			C_Persist.m_Instance.ResetScores();
		}
		
		if( GUI.Button(_Unlock, "Unlock all") ) {
			C_Persist.m_Instance.UnlockAll();
		}
		
		if( GUI.Button(_Demo, "ToggleDemo") ) {
			C_Persist.m_Instance.ToggleDemo();
		}
		
		if( GUI.Button(_UnlockHalf, "Unlock half") ) {
			C_Persist.m_Instance.UnlockHalf();
		}
	}
}
