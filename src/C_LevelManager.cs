/*
 * Runs a stage in the game scene: fades it in, so that the beat clock starts after the fade, and
 * ends it once, outside free play, when the bar count reaches C_Persist.m_NumBars. The end keeps
 * the results, unlocks the next stage when the target was met, gives the stage achievements, and
 * fades out so that C_Persist loads the end screen.
 */
using UnityEngine;

public class C_LevelManager : MonoBehaviour {
	public bool m_Ended;
	
	public static C_LevelManager m_Instance { get; private set; } 
	
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		C_Persist.m_Instance.m_NoneDropped = true;
		C_Persist.m_Instance.m_NoneLost = true;
		C_Fade.m_Instance.StartFade(new Color(0,0,0,0),2.0f);
	}
	
	public C_LevelDesc ReturnLevel() {
		return C_Persist.m_Instance.ReturnLevel();
	}
	
	/// <summary>
	/// C_Persist keeps the chosen stage, so the scene starts it again.
	/// </summary>
	public void Restart() {
		Application.LoadLevel("scene-game");
	}
	
	// Update is called once per frame
	void Update () {
		C_Persist persist = C_Persist.m_Instance;
		if(m_Ended || persist.m_FreePlay || C_AudioManager.m_Instance.m_Bar < persist.m_NumBars) return;
		m_Ended = true;
		
		persist.m_FinalNoteCount = C_ComplexityText.m_Instance.m_Complexity;
		persist.m_LastScore = C_Player.m_Instance.m_Score;
		persist.m_BestChain = C_Player.m_Instance.m_BestChain;
		persist.m_Target = ReturnLevel().m_TargetScore;
		
		Transform atoms = C_AtomManager.m_Instance.transform;
		for(int c = 0; c < atoms.childCount; c++) {
			if(atoms.GetChild(c).GetComponent<C_Atom>().m_Type == 8) {
				persist.m_NoneLost = false;
			}
		}
		
		if(persist.m_FinalNoteCount >= persist.m_Target) {
			int stage = persist.m_LevelChosen;
			persist.m_SaveData.m_Locked[stage+1] = 0;
			C_SaveLoad.m_Instance.SaveData();
			if(stage >= 4) persist.AchievementHalfway();
			if(persist.m_SaveData.m_Locked[8] == 0) persist.AchievementAllWay();
			if(stage == 8) persist.AchievementAllClear();
		}
		
		C_Fade.m_Instance.StartFade(new Color(0,0,0,1),2.0f);
		persist.m_GameState = 2;
	}
}
