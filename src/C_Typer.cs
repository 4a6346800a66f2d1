/*
 * Builds an on-screen A to Z keyboard and collects up to eight typed characters as a name. Key
 * taps call HitButton, and Delete drops the last character. Done stores the name against the
 * chosen level only when the final note count beats that level's saved score, then returns to the
 * menu.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_Typer : MonoBehaviour {
	
	public GameObject m_pButton;
	public string m_String;
	
	public static C_Typer m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }
	
	// Use this for initialization
	void Start () {
		
		GameObject newone;
		
		Vector3 dpos;
		
		float newx;
		float newy =  0.0f;
		
		for( int i=0; i<26; i++ ) {
			
			newx	= i;
			// Letters 0 to 12 form the top row and 13 to 25 a second row 1.4 lower, with keys 1.5
			// apart.
			if( i >= 13 ) {
				newy	= -1.4f;
				newx	-=	13;
			}
			newx	*= 1.5f;
			
			dpos	= new Vector3( newx, newy, 0.0f );
			
			dpos	+= transform.localPosition;
			
			newone			= Instantiate( m_pButton, dpos, Quaternion.identity ) as GameObject;
			newone.transform.parent	= transform;
			newone.name		= "P_Button " + i;
			
			int letter		= 65 + i;
			
			SpriteText mytext	= newone.GetComponent< SpriteText >();
			
			mytext.Text		= string.Empty + (char)letter;
			
			// The letter is stored on the child named button, which receives the taps.
			newone			= newone.transform.Find( "button" ).gameObject;
			
			newone.GetComponent< C_TyperButton >().m_StringChar	= string.Empty + (char)letter;
			
		}
	}
	
	public void HitButton( string newchar ) {
		if( m_String.Length < 8 ) {
			m_String	+= newchar;
		}
	}
	
	public void Delete( ) {
		int len	= m_String.Length;
		if( len == 0 )	return;
		m_String	= m_String.Remove( len-1, 1 );
	}
	
	public void Done() {
		if( m_String.Length == 0 ) {
			// An empty entry is saved as Unknown.
			m_String	= "Unknown";
		}
		int which	= C_Persist.m_Instance.m_LevelChosen;
		if( C_Persist.m_Instance.m_FinalNoteCount > C_Persist.m_Instance.m_SaveData.m_Scores[ which ] ) {
			C_Persist.m_Instance.m_SaveData.m_Names[ C_Persist.m_Instance.m_LevelChosen ] = m_String;
			C_Persist.m_Instance.UpdateScores();
		}
		C_EndGame.m_Instance.BackToMenu();
	}
	
	void Update() {
		GameObject goName			= transform.Find( "name" ).gameObject;
		
		goName.GetComponent< SpriteText >().Text  = m_String;
	}
}
