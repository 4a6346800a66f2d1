/*
 * Escape toggles the pause panel found by the name PausePanel in Start. Showing it slows
 * Time.timeScale to 0.0001 and silences the metronome; Resume hides it and restores 1 and 0.2.
 */
using UnityEngine;

public class C_PauseMenu : MonoBehaviour 
{
	public static C_PauseMenu m_Instance {get;private set;}
	
	public GameObject m_pEscMenu;
	
	public bool m_Showing;
	
	void Awake () 
	{
		m_Instance = this;
	}
	
	void Start () 
	{
		m_pEscMenu = GameObject.Find("PausePanel").gameObject;
		
		m_pEscMenu.SetActiveRecursively(false);
		
		m_Showing = false;
	}
	
	void Update () 
	{

		if(Input.GetKeyDown("escape"))
		{


			if (m_Showing == false)
			{
				ShowOptions();
			}
			else
			{
				Resume();
			}
		}
	}
	
	void ShowOptions()
	{
		m_pEscMenu.SetActiveRecursively(true);

		Time.timeScale = 0.0001f;
		m_Showing = true;
		
		C_AudioManager.m_Instance.m_ASMetronome.volume = 0f;
	}

	public void Restart()
	{
		C_LevelManager.m_Instance.Restart();
		Resume();
	}
	
	public void Resume()
	{
		m_Showing = false;
		m_pEscMenu.SetActiveRecursively(false);
		
		Time.timeScale = 1;
		C_AudioManager.m_Instance.m_ASMetronome.volume = 0.2f;
	}
	
	public void Quit()
	{
		// State -1 makes C_Persist redraw the menu buttons each frame. timeScale is reset here
		// because a pause leaves it near zero.
		C_Persist.m_Instance.m_FirstRun = false;
		C_Persist.m_Instance.m_GameState = -1;
		Time.timeScale = 1;
		Application.LoadLevel("scene-menu");
	}
}
