// Test helper: starts the game as host/ does, feeds it host/'s input lines and keeps what it prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class C_Play : IDisposable
{
	StringWriter m_Out = new StringWriter();
	TextWriter m_Console = Console.Out;

	public C_Play(bool steam = true, string prefs = null)
	{
		Console.SetOut(m_Out);
		C_Host.Start(prefs, 1, steam);
	}

	/// <summary>Carries out input lines and returns what they printed.</summary>
	public string Run(string lines)
	{
		int start = m_Out.GetStringBuilder().Length;
		foreach(string line in lines.Split('\n'))
			C_Host.Command(line);
		return m_Out.ToString().Substring(start);
	}

	/// <summary>The menu after its fade-in.</summary>
	public static C_Play Menu(bool steam = true, string prefs = null)
	{
		C_Play play = new C_Play(steam, prefs);
		play.Run("frames 160");
		return play;
	}

	/// <summary>A stage from the menu, after its fade-in, with no atoms spawning by themselves.</summary>
	public static C_Play Game(string button = "Button-Play0", C_Play play = null)
	{
		play = play ?? Menu();
		play.Run("tap PanelManager/Play/" + button);
		for(int i = 0; i < 200 && C_Persist.m_Instance.m_GameState != 1; i++)
			C_Engine.Frame();
		C_AtomManager.m_Instance.m_SpawnDelay = 1e9f;
		play.Run("frames 110");
		return play;
	}

	/// <summary>Opens every stage with the debug key u.</summary>
	public C_Play Unlocked()
	{
		Run("key 1 m\nframes 1\nkey u\nframes 1");
		return this;
	}

	public GameObject Atom(int type, float x, float y)
	{
		C_AtomManager.m_Instance.AddAtom(type, new Vector3(x, y, 1), Vector3.zero);
		Run("frames 1");
		Transform atoms = C_AtomManager.m_Instance.transform;
		return atoms.GetChild(atoms.childCount - 1).gameObject;
	}

	/// <summary>Moves the mouse over each atom in turn, one frame each.</summary>
	public void Point(params GameObject[] atoms)
	{
		foreach(GameObject atom in atoms)
		{
			Vector3 view = C_Player.m_Instance.m_pC_Camera.WorldToViewportPoint(atom.transform.position);
			Run("mouse " + Math.Round(view.x * Screen.width) + " " + Math.Round(view.y * Screen.height) + "\nframes 1");
		}
	}

	/// <summary>Holds Fire1 over the atoms, then lets go.</summary>
	public C_Chain Chain(params GameObject[] atoms)
	{
		C_Chain chain = C_Player.m_Instance.m_C_Chains[C_Player.m_Instance.m_CurrentChain];
		Run("press Fire1");
		Point(atoms);
		Run("release Fire1");
		return chain;
	}

	public string Bang(int frames)
	{
		return Run("press Fire2\nframes 1\nrelease Fire2\nframes " + frames);
	}

	public int Count(string name)
	{
		int count = 0;
		foreach(string line in Run("look").Split('\n'))
			if(line.Contains(name))
				count++;
		return count;
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		Assert.Empty(C_Engine.m_Errors);
	}
}
