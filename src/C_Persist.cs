/*
 * Keeps game-wide state alive across scene loads: the chosen level, last results, save data, demo
 * and debug switches, and a game-state number that Update advances with C_Fade to load scenes.
 * Start fills default save data and asks Steam for stats, and the first Update replaces the
 * defaults through C_SaveLoad.LoadData. Achievement methods award Steam achievements unless a
 * local done flag is set. ReadAchievements refreshes those flags whenever stats arrive or are
 * stored. ShowScores writes the save data into the menu's level buttons, which it finds by
 * hierarchy path.
 */
using UnityEngine;

using ManagedSteam;

public class C_Persist : MonoBehaviour 
{
	public static C_Persist m_Instance {get;private set;}
	
	public int m_LevelChosen;
	/// <summary>
	/// Scene flow: -5 and -4 fade in and -1 is the menu. States 0 and 2 wait for a fade before
	/// loading the game and end scenes, then become 1 and 3.
	/// </summary>
	public int m_GameState;
	
	public int m_LastScore;
	public int m_FinalNoteCount;
	public int m_BestChain;
	
	public int m_Target;
	
	/// <summary>
	/// Per-level arrays of ten names, best note counts and locks (1 locked, 0 open), plus running
	/// totals of notes and max chains.
	/// </summary>
	public SaveData m_SaveData;
	
	public GameObject[] m_LevelDescs;
	
	public bool m_Loaded;
	
	public bool m_FreePlay;
	
	public bool m_FirstRun;
	
	public bool m_Demo;

		/// <summary>
		/// Indexes 0-3 are the note thresholds and 4-7 the chain thresholds. Then 8 belongs to
		/// AchievementNoDrop, 9 to AchievementAllNotes, 10 to AchievementHalfway, 11 to
		/// AchievementAllWay and 12 to AchievementAllClear, matching ReadAchievements.
		/// </summary>
		public bool[] m_AchievementDone;
		private int m_NumAchievements;
		
		public bool m_NoneDropped;
		public bool m_NoneLost;
		
		
		/// <summary>
		/// Assigned only in UserStatsReceived; the same-named variable in Start is a separate
		/// local.
		/// </summary>
		public IStats stats;
		
		/// <summary>
		/// False when the library failed to start or the stats download failed; every achievement
		/// method then returns at once.
		/// </summary>
		public bool m_HaveSteam;
	
	/// <summary>
	/// Debug key z uses this to set the audio bar to three before this count.
	/// </summary>
	public int m_NumBars = 40;
	
	void Awake () 
	{
		// Survives scene loads, so later scenes reach this instance through m_Instance.
		DontDestroyOnLoad(transform.gameObject);
		m_Instance = this;
		m_FirstRun = true;
		Screen.showCursor = false;
		
		m_Demo = false;
	}
	
	void Start () 
	{
		m_ShowDebug = false;
		
		m_NumAchievements = 13;
		m_AchievementDone = new bool[m_NumAchievements];
		for(int i = 0;i < m_NumAchievements;i++)
		{
			m_AchievementDone[i] = false;
		}
		
		m_HaveSteam = true;
		
		// Steam stats initialization
		if(Steamworks.SteamInterface == null)
		{
			Debug.Log("Startup of the steam library failed.");
			m_HaveSteam = false;
		}
		else
		{
			// Handlers are attached before the request so its reply reaches UserStatsReceived and
			// UserStatsStored.
			var stats = Steamworks.SteamInterface.Stats;
			stats.UserStatsReceived += UserStatsReceived;
			stats.UserStatsStored += UserStatsStored;
			stats.RequestCurrentStats();
		}
		
		
		
				
		// Paired with state -5, which makes the first Update start a fade to transparent black.
		C_Fade.m_Instance.StartFade(new Color(0,0,0,1),0);
		m_LevelChosen = 0;
		m_GameState = -5;
		
		m_SaveData = new SaveData();
		
		m_Loaded = false;
		
		// Defaults before loading: every level is named None, scores 0 and is locked, then level 0
		// is opened.
		for(int i = 0;i < 10;i++)
		{
			m_SaveData.m_Names[i] = "Player "+i;
			m_SaveData.m_Names[i] = "None";
			m_SaveData.m_Scores[i] = 0;
			m_SaveData.m_Locked[i] = 1;
		}
		m_SaveData.m_Locked[0] = 0;
	}
	
	#region Steam achievement code
	
	/// <summary>
	/// Sets and stores the achievement unless Steam is missing or its flag is already set. Only
	/// ReadAchievements sets the flag, so a call made before the store callback sets the
	/// achievement again.
	/// </summary>
	public void AchievementHalfway()
	{
		if(m_HaveSteam == false)
			return;
		if(m_AchievementDone[10]==true)
			return;
			
		stats.SetAchievement("ACH_CLEAR_HALF");
		stats.StoreStats();
	}
	
	public void AchievementAllWay()
	{
		if(m_HaveSteam == false)
			return;
		if(m_AchievementDone[11]==true)
			return;
			
		stats.SetAchievement("ACH_ALL_UNLOCKED");
		stats.StoreStats();

	}
	
	public void AchievementAllClear()
	{
		if(m_HaveSteam == false)
			return;
		if(m_AchievementDone[12]==true)
			return;
			
		stats.SetAchievement("ACH_ALL_CLEAR");
		stats.StoreStats();
	}
	
	public void AchievementNoDrop()
	{
		if(m_HaveSteam == false)
			return;
		if(m_AchievementDone[8]==true)
			return;
			
		stats.SetAchievement("ACH_NONE_LOST");
		stats.StoreStats();
	}
	
	public void AchievementAllNotes()
	{
		if(m_HaveSteam == false)
			return;
		if(m_AchievementDone[9]==true)
			return;
			
		stats.SetAchievement("ACH_ALL_NOTES");
		stats.StoreStats();
	}
	
	/// <summary>
	/// Counts one more max chain, only when Steam is present, and awards every threshold passed.
	/// The tests are strict, so the 11th chain earns the 10-chain award, and one call can award
	/// several. The total lives in m_SaveData and is not saved here.
	/// </summary>
	public void AchievementChainCounter()
	{
		if(m_HaveSteam == false)
			return;
			
		m_SaveData.m_NumTotalMaxChains++;
		bool failed = false;
			
		if(m_AchievementDone[4] == false && m_SaveData.m_NumTotalMaxChains > 10)
		{
			stats.SetAchievement("ACH_10_MAX_CHAIN");
			stats.StoreStats();
		}
		if(m_AchievementDone[5] == false && failed == false && m_SaveData.m_NumTotalMaxChains > 50)
			{
				stats.SetAchievement("ACH_50_MAX_CHAIN");
				stats.StoreStats();
			}
			if(m_AchievementDone[6] == false && failed == false && m_SaveData.m_NumTotalMaxChains > 100)
			{
				stats.SetAchievement("ACH_100_MAX_CHAIN");
				stats.StoreStats();
			}
			if(m_AchievementDone[7] == false && failed == false && m_SaveData.m_NumTotalMaxChains > 250)
			{
				stats.SetAchievement("ACH_250_MAX_CHAIN");
				stats.StoreStats();
			}
	}
	
	/// <summary>
	/// Same pattern for notes: the 51st counted note passes the first threshold of 50.
	/// </summary>
	public void AchievementNoteCounter()
	{
		if(m_HaveSteam == false)
			return;
			
		m_SaveData.m_NumTotalNotes++;
		bool failed = false;
			
		if(m_AchievementDone[0] == false && m_SaveData.m_NumTotalNotes > 50)
		{
			stats.SetAchievement("ACH_50_NOTES");
			stats.StoreStats();
		}
		if(m_AchievementDone[1] == false && failed == false && m_SaveData.m_NumTotalNotes > 100)
			{
				stats.SetAchievement("ACH_100_NOTES");
				stats.StoreStats();
			}
			if(m_AchievementDone[2] == false && failed == false && m_SaveData.m_NumTotalNotes > 250)
			{
				stats.SetAchievement("ACH_250_NOTES");
				stats.StoreStats();
			}
			if(m_AchievementDone[3] == false && failed == false && m_SaveData.m_NumTotalNotes > 500)
			{
				stats.SetAchievement("ACH_500_NOTES");
				stats.StoreStats();
			}
	}

	/// <summary>
	/// Clears all thirteen achievements, stores once, then rereads so every local flag drops back
	/// to false.
	/// </summary>
	private void ResetAchievements()
	{
		if(m_HaveSteam == false)
			return;
			
		stats.ClearAchievement("ACH_50_NOTES");
		stats.ClearAchievement("ACH_100_NOTES");
		stats.ClearAchievement("ACH_250_NOTES");
		stats.ClearAchievement("ACH_500_NOTES");


		stats.ClearAchievement("ACH_10_MAX_CHAIN");
		stats.ClearAchievement("ACH_50_MAX_CHAIN");
		stats.ClearAchievement("ACH_100_MAX_CHAIN");
		stats.ClearAchievement("ACH_250_MAX_CHAIN");
		
		stats.ClearAchievement("ACH_NONE_LOST");
		stats.ClearAchievement("ACH_ALL_NOTES");
		
		stats.ClearAchievement("ACH_CLEAR_HALF");
		stats.ClearAchievement("ACH_ALL_UNLOCKED");
		stats.ClearAchievement("ACH_ALL_CLEAR");

		stats.StoreStats();
		
		ReadAchievements();
	}
	
	/// <summary>
	/// Clears every flag first, so achievements cleared by ResetAchievements can be earned again.
	/// </summary>
	private void ReadAchievements()
	{
		if(m_HaveSteam == false)
			return;
			
		for(int i = 0;i < m_NumAchievements;i++)
		{
			m_AchievementDone[i] = false;
		}
		// Each query overwrites achieved, and a flag is raised only when Steam reports that
		// achievement as earned.
		bool achieved = false;
		
		

		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_50_NOTES", out achieved);
		if(achieved)
			m_AchievementDone[0] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_100_NOTES", out achieved);
		if(achieved)
			m_AchievementDone[1] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_250_NOTES", out achieved);
		if(achieved)
			m_AchievementDone[2] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_500_NOTES", out achieved);
		if(achieved)
			m_AchievementDone[3] = true;
			

		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_10_MAX_CHAIN", out achieved);
		if(achieved)
			m_AchievementDone[4] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_50_MAX_CHAIN", out achieved);
		if(achieved)
			m_AchievementDone[5] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_100_MAX_CHAIN", out achieved);
		if(achieved)
			m_AchievementDone[6] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_250_MAX_CHAIN", out achieved);
		if(achieved)
			m_AchievementDone[7] = true;
			
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_NONE_LOST", out achieved);
		if(achieved)
			m_AchievementDone[8] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_ALL_NOTES", out achieved);
		if(achieved)
			m_AchievementDone[9] = true;
		
		
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_CLEAR_HALF", out achieved);
		if(achieved)
			m_AchievementDone[10] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_ALL_UNLOCKED", out achieved);
		if(achieved)
			m_AchievementDone[11] = true;
			
		stats.GetUserAchievement(Steamworks.SteamInterface.User.GetSteamID(), "ACH_ALL_CLEAR", out achieved);
		if(achieved)
			m_AchievementDone[12] = true;
	}

	#endregion
	
	/// <summary>
	/// Restores the starting locks, zeroes the note and chain totals, saves, clears Steam
	/// achievements and redraws the menu buttons.
	/// </summary>
	public void ResetScores()
	{
		
		int i;
		for(i = 0;i < 10;i++)
		{
			m_SaveData.m_Names[i] = "None";
			m_SaveData.m_Scores[i] = 0;
			m_SaveData.m_Locked[i] = 1;
		}
		
		m_SaveData.m_Locked[0] = 0;
		
		
		m_SaveData.m_NumTotalNotes = 0;
		m_SaveData.m_NumTotalMaxChains = 0;
		
		C_SaveLoad.m_Instance.SaveData();
		
		ResetAchievements();
		
		ShowScores();
	}
	
	/// <summary>
	/// Demo mode limits the menu to levels 0 and 5 and hides free play; ShowScores applies it at
	/// once.
	/// </summary>
	public void ToggleDemo()
	{
		m_Demo = !m_Demo;
		
		ShowScores();
	}
	
	//UNLOCK ALL NOW
	public void UnlockAll()
	{
		// Opens all ten levels with random scores of 0 to 39 (integer overload), then saves and
		// redraws.
		for(int i = 0;i < 10;i++)
		{
			m_SaveData.m_Names[i] = "Player "+i;
			m_SaveData.m_Names[i] = "None";
			m_SaveData.m_Scores[i] = 0 + Random.Range(0,40);
			m_SaveData.m_Locked[i] = 0;
		}
		C_SaveLoad.m_Instance.SaveData();
		ShowScores();
	}
	
	/// <summary>
	/// Leaves levels 0-4 open with scores of 100 to 139, level 5 open at score 0 and levels 6-9
	/// locked. Opening level 5 also shows level 4's free-play button in ShowScores.
	/// </summary>
	public void UnlockHalf()
	{
		for(int i = 0;i < 10;i++)
		{
			m_SaveData.m_Names[i] = "Player "+i;
			m_SaveData.m_Names[i] = "None";
			m_SaveData.m_Scores[i] = 0;
			m_SaveData.m_Locked[i] = 1;
		}
		for(int i = 0;i < 5;i++)
		{
			m_SaveData.m_Names[i] = "Player "+i;
			m_SaveData.m_Names[i] = "None";
			m_SaveData.m_Scores[i] = 100 + Random.Range(0,40);
			m_SaveData.m_Locked[i] = 0;
		}
		
		
			m_SaveData.m_Names[5] = "None";
			m_SaveData.m_Scores[5] = 0;
			m_SaveData.m_Locked[5] = 0;
		
		
		C_SaveLoad.m_Instance.SaveData();
		ShowScores();
	}
	
	/// <summary>
	/// Keeps the best note count for the chosen level: a stored 30 stays when the run reaches 25,
	/// and 35 replaces it. The file is saved either way.
	/// </summary>
	public void UpdateScores()
	{
		
		if(m_FinalNoteCount > m_SaveData.m_Scores[m_LevelChosen])
		{
			m_SaveData.m_Scores[m_LevelChosen] = m_FinalNoteCount;
		}
		
		C_SaveLoad.m_Instance.SaveData();
		
	}
	
	public bool m_ShowDebug;
	
	void Update () 
	{
		
		// Toggles when 1 and m are both down, whichever was pressed second. Turning debug on with
		// 1 pressed last also runs the key-1 block below in the same frame, because that press is
		// still current.
		if((Input.GetKeyDown("1")&&Input.GetKey("m")) || (Input.GetKey("1")&&Input.GetKeyDown("m")))
		{
			m_ShowDebug = !m_ShowDebug;
		}
		
		if(m_ShowDebug)
		{
			if(Input.GetKeyDown("x"))
				C_AudioManager.m_Instance.SpamFill();
				
			if(Input.GetKeyDown("z"))
				C_AudioManager.m_Instance.m_Bar = (m_Instance.m_NumBars-3);
				
			if(Input.GetKeyDown("c"))
				C_GridManager.m_Instance.ClearGrid();
				
			if(Input.GetKeyDown("1"))
			{
				for(int i=0;i <10;i++)
					AchievementNoteCounter();
			}
			
			if(Input.GetKeyDown("2"))
			{
				for(int i=0;i <10;i++)
					AchievementChainCounter();
			}
			

		    if (Input.GetKeyDown ("l"))
		    {
		      ResetScores();
		    }
		
		    if (Input.GetKeyDown ("u"))
		    {
		      UnlockAll();
		    }
		    
		    if (Input.GetKeyDown ("h"))
		    {
		      UnlockHalf();
		    }
		    
		    if (Input.GetKeyDown ("d"))
		    {
		      m_Demo = !m_Demo;
		    }
		}
		
	    if(m_GameState == -5)
	    {
	        // The fade-in starts once; state -4 then waits for C_Fade to finish before entering
	        // the menu state -1.
	        C_Fade.m_Instance.StartFade(new Color(0,0,0,0),3);
	        m_GameState = -4;
	    }
	    
	    if(m_GameState == -4)
	    {
	        if(C_Fade.m_Instance.m_Done)
	        {
	            m_GameState = -1;
	        }
	    }
	    
	    // Scene loads wait for a fade started elsewhere, and moving on to 1 or 3 keeps each load
	    // from repeating.
	    if(m_GameState == 0)
	    {
	        if(C_Fade.m_Instance.m_Done)
	        {
	            Application.LoadLevel("scene-game");
	            m_GameState = 1;
	        }
	    }
	    
	    if(m_GameState == 2)
	    {
	        if(C_Fade.m_Instance.m_Done)
	        {
	            Application.LoadLevel("scene-endgame");
	            m_GameState = 3;
	        }
	    }
	    
	    
	    // Runs on the first Update, after Start set the defaults, so the loaded data replaces
	    // them; m_Loaded limits it to once.
	    if(m_Loaded == false)
	    {
	    	C_SaveLoad.m_Instance.LoadData();
	    	m_Loaded = true;
	    }
	    
	    // After the end scene with m_FirstRun false, scores are redrawn each frame until
	    // PanelManager exists. Then the Play panel is brought in and m_FirstRun set, so this
	    // happens once.
	    if((m_GameState == 3)&&m_Loaded&&(m_FirstRun == false))
	    {
	    	ShowScores();
	    	GameObject panelManager = GameObject.Find("PanelManager");
	    	if(panelManager!=null)
	    	{
	    		panelManager.GetComponent<UIPanelManager>().BringIn("Play");
	    		m_FirstRun = true;
	    	}
		}
		
		// The menu state redraws the level buttons every frame.
		if(m_GameState == -1)
	    {
	    	ShowScores();
		}
	}
	
	public C_LevelDesc ReturnLevel()
	{
		return m_LevelDescs[m_LevelChosen].GetComponent<C_LevelDesc>();
	} 
	
	public void ShowScores()
	{
		GameObject myObject;
		// Only nine buttons are drawn while the save arrays are filled for ten, which keeps the
		// free-play lookup at index i+1 in range.
		int numLevels = 9;
		string path;
		
		// Copies the saved mouse option into the options toggle, so C_Options must already exist.
		if(m_SaveData.m_Mouseoption==1)
		    C_Options.m_Instance.m_pMyToggle.SetState(1);
		else
		    C_Options.m_Instance.m_pMyToggle.SetState(0);
		
		for(int i = 0;i < numLevels;i++)
		{
			path = "/PanelManager/Play/Button-Play"+i+"/text";
			myObject = GameObject.Find(path);
			if(myObject!=null)
			{
				myObject.GetComponent<SpriteText>().Text = m_LevelDescs[i].GetComponent<C_LevelDesc>().m_LevelName;
			}
			
			path = "/PanelManager/Play/Button-Play"+i;
			myObject = GameObject.Find(path);
			if(myObject!=null)
			{
				//If in demo, only enable the demo stages
				if(m_Demo)
				{
					// In demo mode only levels 0 and 5 are enabled, whatever the saved locks say.
					if(i==0 || i==5)
					{
						myObject.GetComponent<UIButton>().controlIsEnabled = true;
					}
					else
					myObject.GetComponent<UIButton>().controlIsEnabled = false;
				}
				else
				{
					if(m_SaveData.m_Locked[i]==1)
					{
						myObject.GetComponent<UIButton>().controlIsEnabled = false;
					}
					else
					{
						myObject.GetComponent<UIButton>().controlIsEnabled = true;
					}
				}
			}
		}
		
		for(int i = 0;i < numLevels;i++)
		{
			path = "/PanelManager/Play/Button-Play"+i+"/freeplay";
			myObject = GameObject.Find(path);
			if(myObject!=null)
			{
				if(m_Demo)
				{
					myObject.GetComponent<UIButton>().controlIsEnabled = false;
					myObject.renderer.enabled = false;
					// The text child is looked up without a null check, so it must exist whenever
					// the free-play button does.
					path = "/PanelManager/Play/Button-Play"+i+"/freeplay/text";
					myObject = GameObject.Find(path);
					myObject.renderer.enabled = false;
				}
				else if(m_SaveData.m_Locked[i+1]==1) // set to +1 because the save data doesn't lock the 1st level but it always should be locked
				//because of the way free-play is unlockable
				{
					myObject.GetComponent<UIButton>().controlIsEnabled = false;
					myObject.renderer.enabled = false;
					path = "/PanelManager/Play/Button-Play"+i+"/freeplay/text";
					myObject = GameObject.Find(path);
					myObject.renderer.enabled = false;
				}
				else
				{
					myObject.GetComponent<UIButton>().controlIsEnabled = true;
					myObject.renderer.enabled = true;
					path = "/PanelManager/Play/Button-Play"+i+"/freeplay/text";
					myObject = GameObject.Find(path);
					myObject.renderer.enabled = true;
				}
			}
		}
		
		for(int i = 0;i < numLevels;i++)
		{
			path = "/PanelManager/Play/Button-Play"+i+"/locked";
			myObject = GameObject.Find(path);
			if(myObject!=null)
			{
				if(m_Demo)
				{
					myObject.GetComponent<SpriteText>().Text = "Locked";
					if(i==0 || i==5)
						myObject.GetComponent<SpriteText>().Text = "available in demo";
				}
				else
				{
					// Shows the best count against the target, e.g. 12/40 Notes, then replaces it
					// for locked levels. The previous-stage hint appears only when the level
					// before is open.
					myObject.GetComponent<SpriteText>().Text =""+m_SaveData.m_Scores[i]+"/"+m_LevelDescs[i].GetComponent<C_LevelDesc>().m_TargetScore+" Notes";
					if(m_SaveData.m_Locked[i]==1)
					{
						myObject.GetComponent<SpriteText>().Text = "Locked";
						if(i>0 && m_SaveData.m_Locked[i-1]==0)
							myObject.GetComponent<SpriteText>().Text = "Locked - clear previous stage";
					}
				}
			}
		}
		
		
		for(int i = 0;i < numLevels;i++)
		{
			path = "/PanelManager/Play/Button-Play"+i+"/name";
			myObject = GameObject.Find(path);
			if(myObject!=null)
			{
				// Cleared first so demo mode and locked levels show no name.
				myObject.GetComponent<SpriteText>().Text = "";
				if(m_Demo)
					continue;
				if(m_SaveData.m_Locked[i]==0)
				{
					myObject.GetComponent<SpriteText>().Text = ""+m_SaveData.m_Names[i];
				}
			}
		}
	}
	
	void UserStatsReceived(ManagedSteam.CallbackStructures.UserStatsReceived value)
	{
		// Callbacks for other app IDs are ignored, and a failed download turns off all achievement
		// calls.
		if (value.GameID != Steamworks.SteamInterface.AppID)
			return;
		if (value.Result != ManagedSteam.SteamTypes.Result.OK)
		{
			Debug.LogError("Failed to download stats.");
			m_HaveSteam = false;
			return;
		}
		
		m_HaveSteam = true;
		
		stats = Steamworks.SteamInterface.Stats;
		Debug.Log("Downloaded Steam stats.");
		ReadAchievements();
	}
	
	void UserStatsStored(ManagedSteam.CallbackStructures.UserStatsStored value)
	{
		if (value.GameID != Steamworks.SteamInterface.AppID)
			return;
		// Rereading after a successful store raises the done flags, so later calls skip
		// achievements already granted.
		if (value.Result == ManagedSteam.SteamTypes.Result.OK)
		{
			Debug.Log("Stats saved to the server successfully.");
			ReadAchievements();
		}
		else
			Debug.LogWarning("Failed to save stats to the server.");
	}
}
