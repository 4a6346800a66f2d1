/*
 * The menu's options. ToggleMouse, the toggle's method, switches between two-button (0) and
 * one-button (1) play and saves; C_Persist.ShowScores sets the toggle from the saved option.
 */
using UnityEngine;

public class C_Options : MonoBehaviour {
	public UIStateToggleBtn m_pMyToggle;
	
	public static C_Options m_Instance { get; private set; } 
	
	private void Awake() {
		m_Instance=this;
	}
	
	public void ToggleMouse() {
		SaveData data = C_Persist.m_Instance.m_SaveData;
		data.m_Mouseoption = (data.m_Mouseoption == 0) ? 1 : 0;
		C_SaveLoad.m_Instance.SaveData();
	}
}
