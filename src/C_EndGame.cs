/*
 * Runs the end screen: fades in over 4 seconds and awards the no-drop and all-notes achievements
 * when their flags are set. BackToMenu starts a 2-second fade to black. Once C_Fade reports done,
 * Update loads the menu scene and clears m_FirstRun.
 */
using UnityEngine;

public class C_EndGame : MonoBehaviour {
	public int m_GoToMenu;
	
	public static C_EndGame m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake () {
		m_Instance = this;
	}
	
	void Start () {
		m_GoToMenu = 0;
	C_Fade.m_Instance.StartFade(new Color(0,0,0,0),4.0f); //fades in
		
		if(C_Persist.m_Instance.m_NoneDropped) {
			C_Persist.m_Instance.AchievementNoDrop();	
		}
		
		if(C_Persist.m_Instance.m_NoneLost) {
			C_Persist.m_Instance.AchievementAllNotes();	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_GoToMenu == 1) {
			if(C_Fade.m_Instance.m_Done) { 
				Application.LoadLevel("scene-menu"); 
				C_Persist.m_Instance.m_FirstRun = false;
			}
		}	
	}
	
	public void BackToMenu() {
		m_GoToMenu = 1;
		C_Fade.m_Instance.StartFade(new Color(0,0,0,1.0f),2.0f); //fades out
		
	}
}
