// One test for each job of the game, played through host/'s scenes and input lines.
using System.IO;
using ManagedSteam;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact opens its own C_Play session (Achievements and SaveAndLoad open two) and drives it
/// with text commands such as frames, tap, key, press, look and gui. The checks read the game's
/// singletons directly, or search the text that Run returns.
/// </summary>
public class C_JobTests
{
	/// <summary>
	/// These getters read m_Instance again at every use, so they follow whichever instance the
	/// current session holds.
	/// </summary>
	static C_Persist Persist { get { return C_Persist.m_Instance; } }
	static C_AudioManager Audio { get { return C_AudioManager.m_Instance; } }

	[Fact]
	public void StartAndMenu()
	{
		using C_Play play = new C_Play();
		// One frame in, the state is still -4 with a full fade. By frame 160 (1 + 159) the state
		// is -1 and the fade alpha is exactly 0.
		play.Run("frames 1");
		Assert.Equal(-4, Persist.m_GameState);
		Assert.True(C_Fade.m_Instance.m_Color.a > 0.99f);
		string menu = play.Run("frames 159\nlook");
		Assert.Equal(-1, Persist.m_GameState);
		Assert.Equal(0, C_Fade.m_Instance.m_Color.a);
		// Only stage 1 starts open: its button is on and shows 0/1 notes, stage 2 asks for the
		// previous stage to be cleared, and later stages just say Locked. A fresh menu offers no
		// freeplay entry.
		Assert.Contains("Button-Play0/text: Stage 1\n", menu);
		Assert.Contains("Button-Play0/locked: 0/1 Notes\n", menu);
		Assert.Contains("Button-Play0/name: None\n", menu);
		Assert.Contains("Button-Play0 [on]", menu);
		Assert.Contains("Button-Play1/locked: Locked - clear previous stage\n", menu);
		Assert.Contains("Button-Play2/locked: Locked\n", menu);
		Assert.Contains("Button-Play1 [off]", menu);
		Assert.Contains("Button-Play8/locked: Locked\n", menu);
		Assert.DoesNotContain("freeplay", menu);
		Assert.True(GameObject.Find("P_Decoration").GetComponent<C_Decoration>().m_Rot.z > 0);
		Assert.True(GameObject.Find("P_Title").renderer.material.m_Values.ContainsKey("_TintColor"));
	}

	[Fact]
	public void PlayAStage()
	{
		using C_Play play = new C_Play();
		// Tapping the locked buttons of stages 4 and 2 reports the button off and leaves the state
		// at -1. Tapping the open stage 1 sets state 0, and 60 frames later scene-game is loaded
		// with state 1.
		Assert.Contains("Button-Play3 is off", play.Run("frames 10\ntap PanelManager/Play/Button-Play3\nframes 150"));
		Assert.Contains("Button-Play1 is off", play.Run("tap PanelManager/Play/Button-Play1\nframes 100"));
		Assert.Equal(-1, Persist.m_GameState);
		string output = play.Run("tap PanelManager/Play/Button-Play0");
		Assert.Equal(0, Persist.m_GameState);
		output = play.Run("frames 60");
		Assert.Contains("scene scene-game", output);
		Assert.Equal(1, Persist.m_GameState);
		Assert.Equal("Stage 1", C_LevelManager.m_Instance.ReturnLevel().m_LevelName);
	}

	[Fact]
	public void FreePlay()
	{
		using C_Play play = C_Play.Menu();
		// Button-Play2 is stage 3, because Button-Play0 is stage 1. Its freeplay entry is started
		// in the session that Unlocked() returns.
		C_Play.Game("Button-Play2/freeplay", play.Unlocked());
		Assert.True(Persist.m_FreePlay);
		Assert.Equal(1, play.Count("P_Emote Infnite Mode"));
		Vector3 bar = C_Timer.m_Instance.transform.localScale;
		// Setting the bar to m_NumBars puts the clock at the stage's end. In freeplay, 300 more
		// frames neither end the game (the state stays 1) nor change the timer bar's width.
		Audio.m_Bar = Persist.m_NumBars;
		play.Run("frames 300");
		Assert.Equal(1, Persist.m_GameState);
		Assert.Equal(bar.x, C_Timer.m_Instance.transform.localScale.x);
	}

	[Fact]
	public void StageIntroAndHud()
	{
		using C_Play play = C_Play.Game();
		string screen = play.Run("look");
		Assert.Contains("P_Emote Stage 1: Stage 1\n", screen);
		// The trailing and inner spaces are part of the expected text, so a change in the intro's
		// padding breaks this match.
		Assert.Contains(": Place               Notes \n", screen);
		Assert.Contains("P_Emote 1: 1\n", screen);
		Assert.Contains(": to clear this stage\n", screen);
		Assert.Contains("P_ComplexityText: Notes 0 / 1\n", screen);
		Assert.Contains("P_ScorePanel2: Fragments 0\n", screen);
		// With bar 5, the timer text reads 5 after one frame, and the bar's x scale is 5 * 0.2 =
		// 1.0, compared to three decimals.
		Audio.m_Bar = 5;
		Assert.Contains("P_TimerText: 5\n", play.Run("frames 1\nlook"));
		Assert.Equal(5 * 0.2f, C_Timer.m_Instance.transform.localScale.x, 3);
		// The score panel's world x is 0.5, and its y lies strictly between 0.5 and 1.
		Vector3 panel = C_ScorePanel.m_Instance.transform.position;
		Assert.Equal(0.5f, panel.x, 3);
		Assert.True(panel.y > 0.5f && panel.y < 1);
	}

	[Fact]
	public void MusicClock()
	{
		using C_Play play = C_Play.Game();
		Assert.True(Audio.m_Active);
		// A note set at m_Sequence[0, 3] is checked on grid cell [3, 0], so the two arrays take
		// their indices in opposite order. After 200 frames the bar is 1 and that cell's tint red
		// is at least 0.3.
		Audio.m_Sequence[0, 3] = true;
		Assert.Contains("sound stage1 0\n", play.Run("frames 200"));
		Assert.Equal(1, Audio.m_Bar);
		Assert.True(C_GridManager.m_Instance.m_pGridCells[3, 0].renderer.material.m_Values["_TintColor"] is Color tint && tint.r >= 0.3f);
		// Filling all 11 steps of row 1 and calling CheckComplexity changes the stage1 sound
		// played from index 0 to one of 9, 10 or 11.
		for(int x = 0; x < 11; x++)
			Audio.m_Sequence[1, x] = true;
		C_GridManager.m_Instance.CheckComplexity();
		Assert.Matches("sound stage1 (9|10|11)\n", play.Run("frames 200"));
		// Three bars before the end, the core 6 sound plays and at least one TIME WARNING emote
		// appears.
		Audio.m_Bar = Persist.m_NumBars - 3;
		string output = play.Run("frames 200");
		Assert.Contains("sound core 6\n", output);
		Assert.True(play.Count("P_Emote TIME WARNING") > 0);
	}

	[Fact]
	public void BuildAChain()
	{
		using C_Play play = C_Play.Game();
		// Atom takes a kind and an x and y position. Here two kind-0 atoms, one kind-1 atom and
		// one kind-5 atom stand in a row at y 2.
		GameObject red = play.Atom(0, 2, 2), red2 = play.Atom(0, 4, 2), green = play.Atom(1, 6, 2), wild = play.Atom(5, 8, 2);
		C_Chain chain = C_Player.m_Instance.m_C_Chains[C_Player.m_Instance.m_CurrentChain];
		play.Run("press Fire1");
		play.Point(red, red2);
		Assert.Equal(2, chain.m_CurrChainLength);
		Assert.Equal(4, chain.m_pC_LineDraw.m_Mesh.vertices.Length);
		// Pointing at green straight after the two reds is refused: the length stays 2 and the
		// crosshair material becomes invalid. Going through wild first lets green join, giving 4.
		play.Point(green);
		Assert.Equal(2, chain.m_CurrChainLength);
		Assert.Equal("invalid", C_CrossHair.m_Instance.renderer.material.name);
		play.Point(wild, green);
		Assert.Equal(4, chain.m_CurrChainLength);
		// Seven more kind-1 atoms would make 11, but the length stops at 10 and the crosshair
		// reads maxed. At 2 atoms the line had 4 vertices; at 10 it has 9 segments of 6 triangle
		// indices each, 54.
		for(int i = 0; i < 7; i++)
			play.Point(play.Atom(1, 2 + i * 2, 6));
		Assert.Equal(10, chain.m_CurrChainLength);
		Assert.Equal(9 * 6, chain.m_pC_LineDraw.m_Mesh.triangles.Length);
		Assert.Equal("maxed", C_CrossHair.m_Instance.renderer.material.name);
	}

	[Fact]
	public void ExplodeAChain()
	{
		using C_Play play = C_Play.Game();
		GameObject[] atoms = new GameObject[10];
		// Ten kind-0 atoms at x 1 to 10, alternating between y 3 and y 4.
		for(int i = 0; i < 10; i++)
			atoms[i] = play.Atom(0, 1 + i, 3 + i % 2);
		C_Chain chain = play.Chain(atoms);
		// After Fire2 is pressed and released, the first atom given sits at index 9 of the chain.
		string output = play.Run("press Fire2\nframes 1\nrelease Fire2");
		Assert.Same(atoms[0], chain.m_Chain[9]);
		// atoms[0] != null uses the engine's equality, under which a destroyed object equals null.
		// The loop therefore waits at most 40 frames for the first atom to be removed, while the
		// second still stands.
		for(int i = 0; i < 40 && atoms[0] != null; i++)
			output += play.Run("frames 1");
		Assert.True(atoms[0] == null && atoms[1] != null);
		output += play.Run("frames 400");
		Assert.Contains("sound core 0\n", output);
		Assert.Equal(2, C_Player.m_Instance.m_BestChain);
		Assert.Equal(55, C_Player.m_Instance.m_Score);
		// Count looks for text that the session has printed, so these checks rest on the HUD line
		// and the atom lines as they are written.
		Assert.Equal(1, play.Count("P_ScorePanel2: Fragments 55"));
		Assert.Equal(2, play.Count("P_Atom 8 at"));
	}

	[Fact]
	public void SpecialAtoms()
	{
		using C_Play play = C_Play.Game();
		// Atoms of kinds 5, 7, 10 and 8 are chained and set off with Bang(60). Their effects are
		// checked right after: tempo 0.75, music frozen, blur above 0.4, and a note at sequence
		// [6, 4] and grid colour [4, 6].
		play.Chain(play.Atom(5, 2, 2), play.Atom(7, 4, 2), play.Atom(10, 6, 2), play.Atom(8, 4, 6));
		play.Bang(60);
		Assert.Equal(0.75f, Audio.m_TargetTempo);
		Assert.True(Audio.m_Frozen);
		Assert.True(C_BackRender.m_Instance.m_Blur > 0.4f);
		Assert.Equal(4, play.Count("P_Atom 0 at"));
		Assert.True(Audio.m_Sequence[6, 4]);
		Assert.True(C_GridManager.m_Instance.m_pGridCellColor[4, 6] > 0);
		Assert.Equal(1, play.Count("P_ComplexityText: Notes 1 / 1"));
		// The tempo and freeze effects do not last: 260 frames later the tempo is back to 1 and
		// the music is unfrozen.
		play.Run("frames 260");
		Assert.Equal(1, Audio.m_TargetTempo);
		Assert.False(Audio.m_Frozen);
	}

	[Fact]
	public void TargetReached()
	{
		using C_Play play = C_Play.Game();
		// A first two-atom bang shows no TARGET ACHIEVED. After a note is placed at [0, 0] and
		// CheckComplexity runs, the same bang shows it exactly once.
		play.Chain(play.Atom(0, 2, 2), play.Atom(0, 4, 2));
		play.Bang(400);
		Assert.Equal(0, play.Count("TARGET ACHIEVED!"));
		Audio.m_Sequence[0, 0] = true;
		C_GridManager.m_Instance.CheckComplexity();
		play.Chain(play.Atom(0, 2, 2), play.Atom(0, 4, 2));
		play.Bang(300);
		Assert.Equal(1, play.Count("P_Emote TARGET ACHIEVED!: TARGET ACHIEVED!"));
	}

	[Fact]
	public void StageEnd()
	{
		using C_Play play = C_Play.Menu();
		// As in DebugTools, key 1 m comes first so that the debug keys and gui commands after it
		// take effect. Unlock half is what opens Button-Play5 (stage 6).
		play.Run("key 1 m\nframes 1\ngui Unlock half\nframes 1");
		C_Play.Game("Button-Play5", play);
		for(int x = 0; x < 6; x++)
			Audio.m_Sequence[0, x] = true;
		C_GridManager.m_Instance.CheckComplexity();
		play.Atom(8, 3, 3);
		// Six notes match the final count and target of 6. Key z jumps to three bars before the
		// end, and 700 frames carry on to scene-endgame with state 3. Stage 7 (index 6) is then
		// open in both the save data and PlayerPrefs, and the clear-half achievement is set.
		string output = play.Run("key z\nframes 700");
		Assert.Contains("steam: set ACH_CLEAR_HALF", output);
		Assert.Contains("scene scene-endgame", output);
		Assert.Equal(3, Persist.m_GameState);
		Assert.Equal(6, Persist.m_FinalNoteCount);
		Assert.Equal(6, Persist.m_Target);
		Assert.Equal(0, Persist.m_SaveData.m_Locked[6]);
		Assert.Equal(0, PlayerPrefs.GetInt("Locked6"));
		Assert.False(Persist.m_NoneLost);
	}

	[Fact]
	public void EndScreenAndNameEntry()
	{
		using C_Play play = C_Play.Game();
		Audio.m_Sequence[0, 0] = true;
		C_GridManager.m_Instance.CheckComplexity();
		// Jumping to the last bar and running 200 frames ends the stage, and the end screen reads
		// "of 1" for the single placed note.
		Audio.m_Bar = Persist.m_NumBars;
		play.Run("frames 200");
		Assert.Contains("P_TargetScoreText: of 1\n", play.Run("look"));
		// Nine taps on letter buttons 0 to 8 give only ABCDEFGH, so one tap adds nothing.
		for(int i = 0; i < 9; i++)
			play.Run("tap P_Typer/P_Button " + i + "/button");
		Assert.Equal("ABCDEFGH", C_Typer.m_Instance.m_String);
		string output = play.Run("tap P_Typer/Delete\nframes 2\nlook");
		Assert.Contains("P_Typer/name: ABCDEFG\n", output);
		// Done returns to the menu, where stage 1 shows the name ABCDEFG with 1/1 notes. The name
		// is also stored in PlayerPrefs as PlayerName0.
		output = play.Run("tap P_Typer/Done\nframes 200\nlook");
		Assert.Contains("scene scene-menu", output);
		Assert.Contains("Button-Play0/name: ABCDEFG\n", output);
		Assert.Contains("Button-Play0/locked: 1/1 Notes\n", output);
		Assert.Equal("ABCDEFG", PlayerPrefs.GetString("PlayerName0"));
	}

	[Fact]
	public void Pause()
	{
		using C_Play play = C_Play.Menu();
		C_Play.Game("Button-Play3", play.Unlocked());
		// Pausing sets timeScale to 0.0001 rather than 0 and mutes the metronome. Resume restores
		// timeScale 1 and volume 0.2.
		Assert.Contains("PausePanel/Resume [on]", play.Run("key escape\nframes 1\nlook"));
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Equal(0, Audio.m_ASMetronome.volume);
		play.Run("tap PausePanel/Resume\nframes 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.2f, Audio.m_ASMetronome.volume);
		// A second escape closes the panel again.
		Assert.DoesNotContain("PausePanel", play.Run("key escape\nframes 1\nkey escape\nframes 1\nlook"));
		Audio.m_Bar = 7;
		// Restart reloads scene-game for the same stage 4 with the bar back at 0 and timeScale 1.
		// Quit then returns to the menu with state -1.
		Assert.Contains("scene scene-game", play.Run("key escape\nframes 1\ntap PausePanel/Restart\nframes 2"));
		Assert.Equal(0, Audio.m_Bar);
		Assert.Equal("Stage 4", C_LevelManager.m_Instance.ReturnLevel().m_LevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("scene scene-menu", play.Run("key escape\nframes 1\ntap PausePanel/Quit\nframes 2"));
		Assert.Equal(-1, Persist.m_GameState);
	}

	[Fact]
	public void MouseOption()
	{
		using C_Play play = C_Play.Menu();
		// The options toggle writes 1 to the save data, to PlayerPrefs MouseOption and to its own
		// StateNum. With the option on, a freshly built two-atom chain reports m_Banging 1 after
		// one frame.
		play.Run("tap PanelManager/Options/MouseToggle\nframes 2");
		Assert.Equal(1, Persist.m_SaveData.m_Mouseoption);
		Assert.Equal(1, PlayerPrefs.GetInt("MouseOption"));
		Assert.Equal(1, GameObject.Find("PanelManager/Options/MouseToggle").GetComponent<UIStateToggleBtn>().StateNum);
		C_Play.Game("Button-Play0", play);
		C_Chain chain = play.Chain(play.Atom(0, 2, 2), play.Atom(0, 4, 2));
		play.Run("frames 1");
		Assert.Equal(1, chain.m_Banging);
	}

	[Fact]
	public void Achievements()
	{
		using(C_Play play = C_Play.Game())
		{
			// Over five rounds of key 1 and key 2 the total reaches 60 notes. The 50-note and
			// 10-max-chain achievements are each set exactly once, and the 100-note one is never
			// set.
			string output = play.Run("key 1 m\nframes 1");
			for(int i = 0; i < 5; i++)
				output += play.Run("key 1\nframes 1\nkey 2\nframes 1");
			Assert.Equal(60, Persist.m_SaveData.m_NumTotalNotes);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "steam: set ACH_50_NOTES"));
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "steam: set ACH_10_MAX_CHAIN"));
			Assert.DoesNotContain("ACH_100_NOTES", output);
		}
		// Menu(false) runs without Steam: the menu shows the warning, the same keys print no steam
		// lines, and the note total stays 0.
		using(C_Play play = C_Play.Menu(false))
		{
			Assert.Contains("P_SteamWarning: Warning: unable to connect to steam", play.Run("look"));
			Assert.DoesNotContain("steam:", play.Run("key 1 m\nframes 1\nkey 2\nframes 1"));
			Assert.Equal(0, Persist.m_SaveData.m_NumTotalNotes);
		}
	}

	[Fact]
	public void SaveAndLoad()
	{
		// Two sessions share one temp file. The first changes the lock, the mouse option and the
		// note total, sets name BO, and has UpdateScores store final count 4 as stage 1's score.
		// The second reads all of it back.
		string file = Path.GetTempFileName();
		using(C_Play play = C_Play.Menu(true, file))
		{
			play.Run("key 1 m\nframes 1\nkey l\nframes 1\nkey 1\nframes 1\ntap PanelManager/Options/MouseToggle\nframes 1");
			Persist.m_SaveData.m_Names[0] = "BO";
			Persist.m_FinalNoteCount = 4;
			Persist.UpdateScores();
		}
		using(C_Play play = C_Play.Menu(true, file))
		{
			SaveData data = Persist.m_SaveData;
			Assert.Equal("BO", data.m_Names[0]);
			Assert.Equal(4, data.m_Scores[0]);
			Assert.Equal(1, data.m_Locked[1]);
			Assert.Equal(1, data.m_Mouseoption);
			Assert.Equal(10, data.m_NumTotalNotes);
		}
		// The file is deleted once both sessions have been disposed.
		File.Delete(file);
	}

	[Fact]
	public void DebugTools()
	{
		using C_Play play = C_Play.Game();
		// Key x does nothing until key 1 m has been pressed; after that, x turns on m_ShowDebug.
		play.Run("key x\nframes 1");
		Assert.False(Persist.m_ShowDebug);
		play.Run("key 1 m\nframes 1\nkey x\nframes 1");
		Assert.True(Persist.m_ShowDebug);
		int notes = 0;
		// m_Sequence is a two-dimensional bool array, and foreach visits every cell of it.
		foreach(bool note in Audio.m_Sequence)
			notes += note ? 1 : 0;
		Assert.True(notes > 0);
		Audio.m_Sequence[0, 0] = true;
		C_GridManager.m_Instance.CheckComplexity();
		// c empties the grid, z jumps to three bars before the end, u sets every lock to 0, and h
		// leaves m_Locked[6] at 1.
		play.Run("key c\nframes 1");
		Assert.Equal(0, C_GridManager.m_Instance.m_FullCells);
		play.Run("key z\nframes 1");
		Assert.Equal(Persist.m_NumBars - 3, Audio.m_Bar);
		play.Run("key u\nframes 1");
		Assert.All(Persist.m_SaveData.m_Locked, locked => Assert.Equal(0, locked));
		play.Run("key h\nframes 1");
		Assert.Equal(1, Persist.m_SaveData.m_Locked[6]);
		// d and l turn demo mode on with m_Locked[5] at 1. Unlock all followed by ToggleDemo
		// undoes both, and Reset followed by Unlock half still leaves index 5 open.
		play.Run("key d\nframes 1\nkey l\nframes 1");
		Assert.True(Persist.m_Demo);
		Assert.Equal(1, Persist.m_SaveData.m_Locked[5]);
		play.Run("gui Unlock all\nframes 1\ngui ToggleDemo\nframes 1");
		Assert.Equal(0, Persist.m_SaveData.m_Locked[5]);
		Assert.False(Persist.m_Demo);
		play.Run("gui Reset\nframes 1\ngui Unlock half\nframes 1");
		Assert.Equal(0, Persist.m_SaveData.m_Locked[5]);
		// Save stores 77, and Load brings it back over the 0 written in between.
		Persist.m_SaveData.m_Scores[2] = 77;
		play.Run("gui Save\nframes 1");
		Persist.m_SaveData.m_Scores[2] = 0;
		play.Run("gui Load\nframes 1");
		Assert.Equal(77, Persist.m_SaveData.m_Scores[2]);
	}

	[Fact]
	public void DemoMode()
	{
		using C_Play play = C_Play.Menu();
		// Outside demo mode there is no Buy button. In demo, stages 1 and 6 are marked available
		// and stage 6 is on, while stage 2 stays locked and off. The Buy button opens a web page.
		Assert.DoesNotContain("Button-Buy", play.Run("look"));
		string menu = play.Run("key 1 m\nframes 1\ngui ToggleDemo\nframes 2\nlook");
		Assert.Contains("Button-Play0/locked: available in demo\n", menu);
		Assert.Contains("Button-Play5/locked: available in demo\n", menu);
		Assert.Contains("Button-Play1/locked: Locked\n", menu);
		Assert.Contains("Button-Play1 [off]", menu);
		Assert.Contains("Button-Play5 [on]", menu);
		Assert.DoesNotContain("freeplay", menu);
		Assert.Contains("Button-Buy [on]", menu);
		Assert.Contains("open http://www.studio.example/avseq-for-mac/", play.Run("tap Button-Buy\nframes 1"));
	}

	[Fact]
	public void Background()
	{
		using C_Play play = C_Play.Game();
		C_LevelDesc level = C_LevelManager.m_Instance.ReturnLevel();
		GameObject plane = GameObject.Find("P_BGPlane2");
		// The second background plane takes its z rotation from the level description, and its
		// _alpha texture gets a positive x offset.
		Assert.Equal(level.m_Plane2Rot.z, plane.transform.eulerAngles.z);
		Assert.True(plane.renderer.material.m_Values["_alpha offset"] is Vector2 offset && offset.x > 0);
		play.Run("frames 200");
		Transform models = C_BGModelsManager.m_Instance.transform;
		// After 200 frames exactly one model sits under the models manager. Moved to z -9.99, it
		// is destroyed within two frames.
		Assert.Equal(1, models.childCount);
		GameObject model = models.GetChild(0).gameObject;
		model.transform.position = new Vector3(0, 0, -9.99f);
		play.Run("frames 2");
		Assert.True(model == null);
		// A blur of 0.7 scales the back render's blue tint to 0.7 times the level's blue, and the
		// blur then starts to fall.
		C_BackRender.m_Instance.m_Blur = 0.7f;
		play.Run("frames 1");
		Color tint = (Color)C_BackRender.m_Instance.renderer.material.m_Values["_TintColor"];
		Assert.Equal(0.7f * level.m_BGColor.b, tint.b, 3);
		Assert.True(C_BackRender.m_Instance.m_Blur < 0.7f);
		GameObject back = GameObject.Find("P_BackRender");
		// The back render's mesh has 6 vertices, and it samples m_RenderTexture1, the same texture
		// the second screen camera draws into.
		Assert.Equal(6, back.GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.Same(C_ScreenFX2.m_Instance.m_RenderTexture1, back.renderer.material.m_Values["_MainTex"]);
		Assert.Same(C_ScreenFX2.m_Instance.m_RenderTexture1, C_ScreenFX2.m_Instance.camera.targetTexture);
		GameObject atom = play.Atom(12, 5, 5);
		// The key "_MainTex offset" is how the Material stub files SetTextureOffset values. A
		// kind-12 atom gets offset (0.5, 0.125).
		Assert.Equal(new Vector2(0.5f, 0.125f), atom.renderer.material.m_Values["_MainTex offset"]);
	}

	[Fact]
	public void ScreenEffects()
	{
		using C_Play play = C_Play.Game();
		C_ScreenFX.m_Instance.m_NoiseAmount = 4;
		C_ScreenFX2.m_Instance.m_NoiseAmount = 1;
		play.Run("frames 25");
		// Noise amounts of 4 on the front and 1 on the back give grain maxima of 3 and 0 after 25
		// frames. After 100 more frames the front's noise is 0.
		Assert.Equal(3, GameObject.Find("P_Camera").GetComponent<NoiseEffect>().grainIntensityMax, 2);
		Assert.Equal(0, GameObject.Find("P_BackCamera").GetComponent<NoiseEffect>().grainIntensityMax, 2);
		play.Run("frames 100");
		Assert.Equal(0, C_ScreenFX.m_Instance.m_NoiseAmount);
		// Each entry of m_Rendered carries in m_DrawnWith the material Graphics.Blit recorded, so
		// the shader names give the order of the eleven effects.
		string[] drawn = new string[C_Engine.m_Rendered.Count];
		for(int i = 0; i < drawn.Length; i++)
			drawn[i] = C_Engine.m_Rendered[i].m_DrawnWith.shader.name;
		Assert.Equal(new[] { "C_Emboss", "C_NightVision", "C_EdgeDetect", "C_Dream", "C_ScreenWaves", "C_ThermalVision",
			"C_Wiggle", "C_SobelEdge", "C_Frost", "C_Invert", "C_Pixelated" }, drawn);
		// Shader.m_Globals records SetGlobalFloat and SetGlobalTexture calls. The pixel width is
		// 15, and the noise map is the one C_Frost holds.
		Assert.Equal(15f, Shader.m_Globals["pixWidth"]);
		Assert.Same(GameObject.Find("P_Camera").GetComponent<C_Frost>().noiseMap, Assert.IsType<Texture>(Shader.m_Globals["_NoiseMap"]));
	}
}
