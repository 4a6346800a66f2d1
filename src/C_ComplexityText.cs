/*
 * Shows the stage goal as text emotes at start and keeps a "Notes n / target" label current.
 * SetComplexity updates the count and the text. Any m_FontSize above 0.5 shrinks back at 0.3 per
 * second, which makes the label pulse.
 */
using UnityEngine;

public class C_ComplexityText : MonoBehaviour
{
	public float m_FontSize;
	public int m_Complexity;
	public float m_IdealSize=0.5f;
	public int m_NoteTarget;
	
	
	public static C_ComplexityText m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake() {
		m_Instance=this;
	}
	
	// Use this for initialization
	void Start () { 
		m_FontSize=m_IdealSize;
		
		string levname = "default";
		
		if(C_Persist.m_Instance != null) {
			m_NoteTarget = C_Persist.m_Instance.ReturnLevel().m_TargetScore;
			levname = C_Persist.m_Instance.ReturnLevel().m_LevelName;
		}
		
		if(C_Persist.m_Instance != null && C_Persist.m_Instance.m_FreePlay) {
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,5.8f, -0.2f),levname, 3.0f);
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,4.2f, -0.2f),"Infnite Mode", 1.0f);
		}else {
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,5.8f, -0.2f),levname, 3.0f);
			// The spaces leave room for the target number, which the next emote draws at the same
			// position.
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,4.2f, -0.2f),"Place               Notes ", 1.0f);
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,4.2f, -0.2f),""+m_NoteTarget, 3.0f);
			C_TextEmoteManager.m_Instance.AddEmote(new Vector3(7.5f,3.1f, -0.2f),"to clear this stage", 1.0f);
		}
		GetComponent<SpriteText>().Text = "Notes "+m_Complexity+" / "+m_NoteTarget;
	}
	
	public void SetComplexity(int val) {
		m_Complexity = val;
		GetComponent<SpriteText>().Text = "Notes "+val+" / "+m_NoteTarget;
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3(m_FontSize,m_FontSize,1);
		if(m_FontSize > m_IdealSize) {
			m_FontSize -= 0.3f*Time.deltaTime;	
			if(m_FontSize<m_IdealSize) {
				m_FontSize = m_IdealSize;	
			}
		}
	}
	
	
}
