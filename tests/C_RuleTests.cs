// The rules and error paths that the jobs rest on, through the game's own classes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own game through C_Play, and the tests run one after another because the
/// assembly turns off test parallelization while game state sits in static m_Instance fields.
/// </summary>
public class C_RuleTests
{
	/// <summary>
	/// Reads the instance on every access, so it follows whichever C_Persist the current game
	/// created.
	/// </summary>
	static C_Persist Persist { get { return C_Persist.m_Instance; } }

	[Fact]
	public void ChainDropsOneAtomAndClearsWhenALinkIsLost()
	{
		using C_Play play = C_Play.Game();
		GameObject lone = play.Atom(0, 2, 2);
		// A one-atom chain grows its sprite target scale to 1.5 while linked.
		C_Chain chain = play.Chain(lone);
		Assert.Equal(1.5f, lone.GetComponent<C_SpriteTexture>().m_TargetScale);
		// Bang presses Fire2 for one frame and then runs 100 frames; a single atom is expected to
		// survive and go back to scale 1, with the chain reset to length 0, m_Banging -1 and an
		// empty line mesh.
		play.Bang(100);
		Assert.True(lone != null);
		Assert.False(lone.GetComponent<C_Atom>().m_InChain);
		Assert.Equal(1, lone.GetComponent<C_SpriteTexture>().m_TargetScale);
		Assert.Equal(0, chain.m_CurrChainLength);
		Assert.Equal(-1, chain.m_Banging);
		Assert.Empty(chain.m_pC_LineDraw.m_Mesh.vertices);

		GameObject leaving = play.Atom(0, 4, 2);
		chain = play.Chain(leaving, play.Atom(0, 6, 2));
		Assert.True(Persist.m_NoneDropped);
		// A downward velocity of 200 carries the first atom away within two frames; losing it
		// clears the whole two-atom chain and marks the stage as having dropped an atom.
		leaving.GetComponent<C_Atom>().m_Vel = new Vector3(0, -200, 0);
		play.Run("frames 2");
		Assert.True(leaving == null);
		Assert.False(Persist.m_NoneDropped);
		Assert.Equal(0, chain.m_CurrChainLength);
	}

	[Fact]
	public void FadeMovesInAStraightLine()
	{
		using C_Play play = C_Play.Menu();
		C_Fade.m_Instance.StartFade(new Color(0, 0, 0, 1), 1);
		// Expects a straight-line fade: alpha is 0.5 after 25 frames, and after 51 frames the fade
		// is done with alpha exactly 1.
		play.Run("frames 25");
		Assert.False(C_Fade.m_Instance.m_Done);
		Assert.Equal(0.5f, C_Fade.m_Instance.m_Color.a, 2);
		play.Run("frames 26");
		Assert.True(C_Fade.m_Instance.m_Done);
		Assert.Equal(1, C_Fade.m_Instance.m_Color.a);
		// A zero duration finishes at once, with no frame run.
		C_Fade.m_Instance.StartFade(new Color(0, 0, 0, 0), 0);
		Assert.True(C_Fade.m_Instance.m_Done);
		Assert.Equal(0, C_Fade.m_Instance.m_Color.a);
		// The P_Fade material only gets the new colour on the next frame.
		play.Run("frames 1");
		Assert.Equal(0, ((Color)GameObject.Find("P_Fade").renderer.material.m_Values["_Color"]).a);
	}

	[Fact]
	public void GridCountsTheSequencerRowsOnly()
	{
		using C_Play play = C_Play.Game();
		C_GridManager grid = C_GridManager.m_Instance;
		// Row 9 lies outside the counted rows, so the full-cell count stays 0 and the font size
		// stays 0.5.
		C_AudioManager.m_Instance.m_Sequence[9, 0] = true;
		grid.CheckComplexity();
		Assert.Equal(0, grid.m_FullCells);
		Assert.Equal(0.5f, C_ComplexityText.m_Instance.m_FontSize);
		// Rows 8 and 0 are counted, which gives 2 cells and font size 1.
		C_AudioManager.m_Instance.m_Sequence[8, 15] = true;
		C_AudioManager.m_Instance.m_Sequence[0, 0] = true;
		grid.CheckComplexity();
		Assert.Equal(2, grid.m_FullCells);
		Assert.Equal(1, C_ComplexityText.m_Instance.m_FontSize);
		// ClearGrid also clears cells outside the counted rows, such as row 9.
		grid.ClearGrid();
		Assert.Equal(0, grid.m_FullCells);
		Assert.False(C_AudioManager.m_Instance.m_Sequence[9, 0]);
		Assert.Equal(1, play.Count("P_ComplexityText: Notes 0 / 1"));
	}

	[Fact]
	public void FragmentsPulseTheScorePanel()
	{
		using C_Play play = C_Play.Game();
		C_Player.m_Instance.AddScore(3);
		play.Run("frames 1");
		Assert.Equal(1, play.Count("P_ScorePanel2: Fragments 3"));
		// Adding fragments makes the panel grow past scale 1; after 200 frames it settles at 0.5.
		Assert.True(C_ScorePanel2.m_Instance.transform.localScale.x > 1);
		play.Run("frames 200");
		Assert.Equal(0.5f, C_ScorePanel2.m_Instance.transform.localScale.x);
	}

	[Fact]
	public void StageEndKeepsLocksUnlessTheTargetIsMet()
	{
		using C_Play play = C_Play.Menu();
		// Same debug-key steps as Unlocked, but with key l, so stage 1 stays locked when a stage
		// ends with an empty grid.
		play.Run("key 1 m\nframes 1\nkey l\nframes 1");
		C_Play.Game("Button-Play0", play);
		// Setting the bar to m_NumBars ends the stage on the next frames.
		C_AudioManager.m_Instance.m_Bar = Persist.m_NumBars;
		string output = play.Run("frames 200");
		Assert.Equal(1, Persist.m_SaveData.m_Locked[1]);
		Assert.DoesNotContain("ACH_ALL_UNLOCKED", output);
		Assert.Contains("steam: set ACH_ALL_NOTES", output);
		play.Run("tap P_Typer/Done\nframes 200\ngui Unlock all\nframes 1");
		C_Play.Game("Button-Play8", play);
		// Nine notes in row 2 meet stage 8's target, which unlocks stage 9 and sets both
		// achievements.
		for(int x = 0; x < 9; x++)
			C_AudioManager.m_Instance.m_Sequence[2, x] = true;
		C_GridManager.m_Instance.CheckComplexity();
		C_AudioManager.m_Instance.m_Bar = Persist.m_NumBars;
		output = play.Run("frames 1");
		Assert.Contains("steam: set ACH_ALL_UNLOCKED", output);
		Assert.Contains("steam: set ACH_ALL_CLEAR", output);
		Assert.Equal(0, Persist.m_SaveData.m_Locked[9]);
	}

	[Fact]
	public void NameIsKeptOnlyForABetterCount()
	{
		using C_Play play = C_Play.Game();
		// An old best of 3 notes under the name OLD.
		Persist.m_SaveData.m_Scores[0] = 3;
		Persist.m_SaveData.m_Names[0] = "OLD";
		C_AudioManager.m_Instance.m_Bar = Persist.m_NumBars;
		// An empty grid gives 0 notes, so OLD is kept and the game goes back to the menu.
		play.Run("frames 200\ntap P_Typer/Delete\ntap P_Typer/Done\nframes 200");
		Assert.Equal("OLD", Persist.m_SaveData.m_Names[0]);
		Assert.NotNull(GameObject.Find("PanelManager"));
		C_Play.Game("Button-Play0", play);
		// Four notes beat the old 3, so both the count and the name are replaced.
		for(int x = 0; x < 4; x++)
			C_AudioManager.m_Instance.m_Sequence[0, x] = true;
		C_GridManager.m_Instance.CheckComplexity();
		C_AudioManager.m_Instance.m_Bar = Persist.m_NumBars;
		play.Run("frames 200\ntap P_Typer/Done\nframes 2");
		Assert.Equal("Unknown", Persist.m_SaveData.m_Names[0]);
		Assert.Equal(4, Persist.m_SaveData.m_Scores[0]);
	}

	[Fact]
	public void AchievementThresholdsAreStrict()
	{
		using C_Play play = C_Play.Game();
		// Exactly 50 note counts and 10 chain counts set nothing on the next frame; the debug keys
		// then report both achievements.
		for(int i = 0; i < 50; i++)
			Persist.AchievementNoteCounter();
		for(int i = 0; i < 10; i++)
			Persist.AchievementChainCounter();
		Assert.DoesNotContain("steam: set", play.Run("frames 1"));
		string output = play.Run("key 1 m\nframes 1\nkey 2\nframes 1");
		Assert.Contains("steam: set ACH_50_NOTES", output);
		Assert.Contains("steam: set ACH_10_MAX_CHAIN", output);
	}
}
