/*
 * On each menu stage button and on its free-play child. A tap chooses the stage, fades to black
 * and sets game state 0, so that C_Persist loads the game once the fade is done.
 */
using UnityEngine;

public class C_LevelButton : MonoBehaviour {
	public int m_Level;
	public bool m_FreePlay;
	
	void Start () {
		IUIObject obj		 = (IUIObject)GetComponent(typeof(IUIObject));
		obj.AddInputDelegate( MyDelegate );
	}
	
	void MyDelegate ( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			C_Persist.m_Instance.m_LevelChosen = m_Level;
			C_Persist.m_Instance.m_FreePlay = m_FreePlay;
			C_Fade.m_Instance.StartFade(new Color(0,0,0,1),1.0f);
			C_Persist.m_Instance.m_GameState = 0;
		}
	}
}
