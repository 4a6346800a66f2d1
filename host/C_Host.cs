// host/: does the engine's part of the game. It builds the scenes, runs frames through the
// engine stand-in, takes the player's input as lines on standard input and prints what the
// player would see and hear.
using System;
using System.IO;
using ManagedSteam;
using UnityEngine;

/// <summary>
/// Options: --prefs FILE, --seed N, --no-steam. Input lines: frames N, key K..., mouse X Y,
/// press B, release B, tap PATH, gui LABEL, look.
/// </summary>
public static class C_Host
{
	public static int Main(string[] args)
	{
		string prefs = "prefs.txt";
		int seed = Environment.TickCount;
		bool steam = true;
		for(int i = 0; i < args.Length; i++)
		{
			if(args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else if(args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed))
				i++;
			else if(args[i] == "--no-steam")
				steam = false;
			else
			{
				Console.Error.WriteLine("usage: Host [--prefs FILE] [--seed N] [--no-steam]");
				return 2;
			}
		}
		Start(prefs, seed, steam);
		string line;
		while((line = Console.In.ReadLine()) != null)
			Command(line);
		return 0;
	}

	public static void Start(string prefs, int seed, bool steam)
	{
		C_Engine.Reset();
		PlayerPrefs.Open(prefs);
		UnityEngine.Random.InitState(seed);
		Steamworks.SteamInterface = steam ? new Steamworks(1) : null;
		C_Scenes.Boot();
	}

	/// <summary>
	/// Carries out one input line; a line it cannot read prints an error and is skipped.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float x, y;
		int count;
		if(words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out count))
		{
			for(int i = 0; i < count; i++)
				C_Engine.Frame();
		}
		else if(words[0] == "key" && words.Length > 1)
		{
			for(int i = 1; i < words.Length; i++)
				C_Engine.PressKey(words[i]);
		}
		else if(words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
			Input.mousePosition = new Vector3(x, y, 0);
		else if((words[0] == "press" || words[0] == "release") && (rest == "Fire1" || rest == "Fire2"))
			Input.SetButton(rest, words[0] == "press");
		else if(words[0] == "tap" && rest != "")
			Tap(rest);
		else if(words[0] == "gui" && rest != "")
			C_Engine.ClickGui(rest);
		else if(line.Trim() == "look")
			Look();
		else
			Console.WriteLine("error: cannot read \"" + line + "\"");
	}

	static void Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		UIButton button = go == null ? null : go.GetComponent<UIButton>();
		if(button == null)
			Console.WriteLine("error: no button at " + path);
		else if(!button.Tap())
			Console.WriteLine(path + " is off");
	}

	/// <summary>
	/// Prints each active object's text, each button's state and each atom's screen pixel.
	/// </summary>
	static void Look()
	{
		GameObject cameraObject = GameObject.Find("P_Camera");
		Camera camera = cameraObject == null ? null : cameraObject.camera;
		foreach(GameObject root in C_Engine.m_Roots.ToArray())
			Look(root, root.name, camera);
	}

	static void Look(GameObject go, string path, Camera camera)
	{
		if(!go.activeInHierarchy)
			return;
		if(go.renderer == null || go.renderer.enabled)
		{
			string text = go.GetComponent<SpriteText>()?.Text ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<GUIText>()?.text;
			if(!string.IsNullOrEmpty(text))
				Console.WriteLine(path + ": " + text);
			UIButton button = go.GetComponent<UIButton>();
			if(button != null)
				Console.WriteLine(path + (button.controlIsEnabled ? " [on]" : " [off]"));
			if(go.tag == "Atom" && camera != null)
			{
				Vector3 viewport = camera.WorldToViewportPoint(go.transform.position);
				Console.WriteLine(path + " at " + Math.Round(viewport.x * Screen.width) + "," + Math.Round(viewport.y * Screen.height));
			}
		}
		for(int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			Look(child, path + "/" + child.name, camera);
		}
	}
}
