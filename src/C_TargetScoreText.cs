/*
 * Shows the level's target score on a TextMesh and pops four emote lines naming the stage and its
 * goal, falling back to 100 and "default" when C_Persist is absent.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_TargetScoreText : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
		int 	score	= 100;
		string 	levname = "default";
		
		if( C_Persist.m_Instance != null ) {
			score	= C_Persist.m_Instance.ReturnLevel().m_TargetScore;
			levname = C_Persist.m_Instance.ReturnLevel().m_LevelName;
		}
		
		SetText( score );
		
		// Lines stack downward 0.9 apart at x 7.5; the name and the number use size 3 and the
		// labels size 1.
		C_TextEmoteManager.m_Instance.AddEmote( new Vector3( 7.5f,      6.8f, -0.2f ), levname, 3.0f );
		C_TextEmoteManager.m_Instance.AddEmote( new Vector3( 7.5f,      5.9f, -0.2f ), "Score", 1.0f );
		C_TextEmoteManager.m_Instance.AddEmote( new Vector3( 7.5f,      5.0f, -0.2f ), string.Empty + score, 3.0f );
		C_TextEmoteManager.m_Instance.AddEmote( new Vector3( 7.5f,      4.1f, -0.2f ), "to clear this stage", 1.0f );
		
	}
	
	public void SetText( int val ) {
		GetComponent< TextMesh >().text = "of " + val;
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
