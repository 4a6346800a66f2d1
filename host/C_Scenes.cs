// host/: builds the game's scenes in code, in place of the Unity scene files, with only the
// objects and fields that the scripts look up or are given, and blank placeholder clips,
// materials and colours.
using System;
using UnityEngine;

/// <summary>
/// Boot builds the objects kept through loads and the first menu; the engine calls Build for each
/// Application.LoadLevel.
/// </summary>
public static class C_Scenes
{
	/// <summary>
	/// Each of these image-effect components is added to the game camera in this order, and
	/// BuildGame gives each one the shader found under its own type name.
	/// </summary>
	static Type[] m_ImageEffects = { typeof(C_Emboss), typeof(C_NightVision), typeof(C_EdgeDetect), typeof(C_Dream), typeof(C_ScreenWaves),
		typeof(C_ThermalVision), typeof(C_Wiggle), typeof(C_SobelEdge), typeof(C_Frost), typeof(C_Invert), typeof(C_Pixelated) };

	/// <summary>
	/// Build is registered as the engine's scene builder before anything else is made, so later
	/// Application.LoadLevel calls reach it. The persistent objects and the first menu are then
	/// built between BeginScene and EndScene, and that menu gets black set to true, so its fade
	/// overlay starts opaque.
	/// </summary>
	public static void Boot()
	{
		C_Engine.m_SceneBuilder = Build;
		C_Engine.BeginScene();
		BuildPersist();
		Console.WriteLine("scene scene-menu");
		BuildMenu(true);
		C_Engine.EndScene();
	}

	static void Build(string scene)
	{
		// Prints a "scene" line just as Boot does for the first menu. Any name other than the two
		// checked here builds the end screen. Menus reached by a later load start with a clear
		// overlay (alpha 0).
		Console.WriteLine("scene " + scene);
		if(scene == "scene-menu")
			BuildMenu(false);
		else if(scene == "scene-game")
			BuildGame();
		else
			BuildEndGame();
	}

	/// <summary>
	/// A null parent leaves the object at the root. Components are added in the order given, so a
	/// script's Awake can already find the components listed before it.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		foreach(Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Used for the objects that scripts receive as templates, such as the atom prefab that
	/// C_AtomManager copies with Instantiate.
	/// </summary>
	static GameObject MakePrefab(string name, params Type[] components)
	{
		GameObject go = Make(name, null, components);
		C_Engine.Prefab(go);
		return go;
	}

	static GameObject AudioSet(string name, GameObject parent, string clipPrefix)
	{
		GameObject set = Make(name, parent, typeof(C_AudioSet));
		// The twelve clips follow C_LevelDesc's layout of 9 sequencer rows, then 3 pads. For
		// prefix "stage3" they are named "stage3 0" to "stage3 11", each 44100 samples long.
		AudioClip[] clips = new AudioClip[12];
		for(int i = 0; i < clips.Length; i++)
			clips[i] = new AudioClip { name = clipPrefix + " " + i, samples = 44100 };
		set.GetComponent<C_AudioSet>().m_Clips = clips;
		return set;
	}

	static void BuildPersist()
	{
		GameObject persist = Make("P_Persist", null);
		C_Persist c_Persist = persist.AddComponent<C_Persist>();
		c_Persist.m_LevelDescs = new GameObject[9];
		// Stage i, counting from 0, is named "Stage i+1" and has target score i+1. So Stage 1
		// needs 1 note and Stage 9 needs 9. Index i here matches C_LevelButton.m_Level and
		// C_Persist.m_LevelChosen.
		for(int i = 0; i < 9; i++)
		{
			GameObject stage = Make("Stage " + (i + 1), persist);
			C_LevelDesc desc = stage.AddComponent<C_LevelDesc>();
			desc.m_LevelName = "Stage " + (i + 1);
			desc.m_TargetScore = i + 1;
			desc.m_Tempo = 1;
			desc.m_AudioSet = AudioSet("AudioSet", stage, "stage" + (i + 1));
			// Each stage gets its own background-model prefab, so the nine stages share none.
			desc.m_pBGModelPrefab = MakePrefab("P_BGModel", typeof(Renderer), typeof(C_BGModel));
			desc.m_BGColor = new Color(0.2f, 0.3f, 0.6f);
			desc.m_OverDriveColor = new Color(0.8f, 0.2f, 0.2f);
			desc.m_BGPlaneMat = new Material { name = "Stage " + (i + 1) + " plane" };
			desc.m_Plane1Rot = new Vector3(0, 0, 10);
			desc.m_Plane2Rot = new Vector3(0, 0, -10);
			desc.m_BGPlaneScroll = new Vector2(0.02f, 0.01f);
			c_Persist.m_LevelDescs[i] = stage;
		}
		// C_SaveLoad is added only after m_LevelDescs is filled, and it is given the persist
		// object as its data holder.
		persist.AddComponent<C_SaveLoad>()._pDataHolder = persist;
	}

	static void Common(bool black)
	{
		// C_Fade.Awake sets m_Instance, so the overlay made in the newest scene becomes the one
		// that every StartFade call reaches.
		Make("P_Fade", null, typeof(Renderer), typeof(C_Fade)).GetComponent<C_Fade>().m_Color = new Color(0, 0, 0, black ? 1 : 0);
	}

	static GameObject Camera(string name)
	{
		GameObject camera = Make(name, null, typeof(Camera));
		// x 7.5 and y 4 are the centre of the 16 by 9 grid, whose cells run from 0 to 15 and from
		// 0 to 8.
		camera.transform.position = new Vector3(7.5f, 4, -10.8f);
		return camera;
	}

	static void CrossHair()
	{
		C_CrossHair crossHair = Make("P_CrossHair", null, typeof(Renderer), typeof(C_CrossHair)).GetComponent<C_CrossHair>();
		crossHair.m_Normal = new Material { name = "normal" };
		crossHair.m_Maxed = new Material { name = "maxed" };
		crossHair.m_Invalid = new Material { name = "invalid" };
	}

	static void EmoteManager()
	{
		GameObject emote = MakePrefab("P_Emote", typeof(SpriteText), typeof(C_TextEmote), typeof(Renderer));
		Make("P_TextEmoteManager", null, typeof(C_TextEmoteManager)).GetComponent<C_TextEmoteManager>().P_Emote = emote;
	}

	/// <summary>
	/// A tap on the button reaches method by name through UIButton.Tap, which calls Invoke on
	/// script. A null script means no method is called.
	/// </summary>
	static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method)
	{
		UIButton button = Make(name, parent, typeof(Renderer), typeof(UIButton)).GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button;
	}

	static void BuildMenu(bool black)
	{
		Common(black);
		Camera("P_Camera");
		CrossHair();
		GameObject panels = Make("PanelManager", null, typeof(UIPanelManager));
		GameObject play = Make("Play", panels);
		for(int i = 0; i < 9; i++)
		{
			// Each stage button and its freeplay child carry the same m_Level. Only the child sets
			// m_FreePlay, so C_LevelButton records which of the two was tapped.
			GameObject button = Make("Button-Play" + i, play, typeof(Renderer), typeof(UIButton), typeof(C_LevelButton));
			// Off until C_Persist.ShowScores enables what is open, once the fade-in is done.
			button.GetComponent<UIButton>().controlIsEnabled = false;
			button.GetComponent<C_LevelButton>().m_Level = i;
			Make("text", button, typeof(SpriteText));
			Make("locked", button, typeof(SpriteText));
			Make("name", button, typeof(SpriteText));
			GameObject freePlay = Make("freeplay", button, typeof(Renderer), typeof(UIButton), typeof(C_LevelButton));
			freePlay.GetComponent<UIButton>().controlIsEnabled = false;
			freePlay.GetComponent<C_LevelButton>().m_Level = i;
			freePlay.GetComponent<C_LevelButton>().m_FreePlay = true;
			Make("text", freePlay, typeof(Renderer), typeof(SpriteText)).GetComponent<SpriteText>().Text = "Free play";
		}
		GameObject options = Make("Options", panels, typeof(C_Options));
		// The toggle calls ToggleMouse on C_Options, which flips m_Mouseoption and saves.
		options.GetComponent<C_Options>().m_pMyToggle = Make("MouseToggle", options, typeof(Renderer), typeof(UIStateToggleBtn)).GetComponent<UIStateToggleBtn>();
		options.GetComponent<C_Options>().m_pMyToggle.scriptWithMethodToInvoke = options.GetComponent<C_Options>();
		options.GetComponent<C_Options>().m_pMyToggle.methodToInvoke = "ToggleMouse";
		// The null script passed here is replaced three lines below by the C_BuyButton on the
		// child "buy".
		GameObject buy = Button("Button-Buy", null, null, "BuyMe").gameObject;
		buy.GetComponent<UIButton>().controlIsEnabled = false;
		Make("text", buy, typeof(Renderer), typeof(SpriteText)).GetComponent<SpriteText>().Text = "Buy";
		buy.GetComponent<UIButton>().scriptWithMethodToInvoke = Make("buy", buy, typeof(C_BuyButton)).GetComponent<C_BuyButton>();
		Make("P_SteamWarning", null, typeof(SpriteText), typeof(C_SteamWarning));
		Make("P_Title", null, typeof(Renderer), typeof(C_Title));
		Make("P_Decoration", null, typeof(C_Decoration));
	}

	static void BuildGame()
	{
		Common(true);
		GameObject camera = Camera("P_Camera");
		camera.AddComponent<NoiseEffect>();
		camera.AddComponent<C_ScreenFX>();
		foreach(Type effect in m_ImageEffects)
			((ImageEffectBase)camera.AddComponent(effect)).shader = Shader.Find(effect.Name);
		// This runs after the loop, because only then does GetComponent find the C_Frost that the
		// loop added.
		camera.GetComponent<C_Frost>().noiseMap = new Texture { name = "noise" };
		GameObject backCamera = Camera("P_BackCamera");
		backCamera.AddComponent<NoiseEffect>();
		C_ScreenFX2 screenFX2 = backCamera.AddComponent<C_ScreenFX2>();
		// Sized from the screen dimensions at build time, with a 24-bit depth buffer.
		screenFX2.m_RenderTexture1 = new RenderTexture(Screen.width, Screen.height, 24);
		GameObject backRender = Make("P_BackRender", null, typeof(MeshFilter), typeof(Renderer));
		backRender.renderer.materials = new Material[] { new Material(), new Material() };
		backRender.AddComponent<C_BackRender>();

		C_AudioManager audio = Make("P_AudioManager", null, typeof(C_AudioManager)).GetComponent<C_AudioManager>();
		audio.m_MetronomeClip = new AudioClip { name = "metronome", samples = 11025 };
		audio.m_CoreAudioSet = AudioSet("P_CoreAudioSet", null, "core");
		// Play starts on the core audio set.
		audio.m_AudioSet = audio.m_CoreAudioSet;
		audio.m_pChannelPrefab = MakePrefab("P_AudioChannel", typeof(AudioSource), typeof(C_AudioChannel));

		Make("P_Player", null, typeof(C_Player)).GetComponent<C_Player>().m_ChainPrefab =
			MakePrefab("P_Chain", typeof(C_Chain), typeof(C_LineDraw), typeof(MeshFilter), typeof(Renderer));
		C_ParticleManager particles = Make("P_ParticleManager", null, typeof(C_ParticleManager)).GetComponent<C_ParticleManager>();
		// Prefab i is given particle type i, so the array index and m_Type agree for all 22.
		particles.P_ParticlePrefabs = new GameObject[22];
		for(int i = 0; i < 22; i++)
		{
			GameObject particle = MakePrefab("P_Particle", typeof(Renderer), typeof(C_Particle));
			particle.GetComponent<C_Particle>().m_Type = i;
			// Score fragments drift for a second before they home on the score bar.
			particle.GetComponent<C_Particle>().m_Life = (i == 0) ? 5 : 1;
			particles.P_ParticlePrefabs[i] = particle;
		}
		EmoteManager();
		GameObject atom = MakePrefab("P_Atom", typeof(Renderer), typeof(C_SpriteTexture), typeof(C_Atom), typeof(SphereCollider));
		// C_Host.Look prints a screen pixel only for objects tagged "Atom" while P_Camera exists.
		atom.tag = "Atom";
		Make("P_AtomManager", null, typeof(C_AtomManager)).GetComponent<C_AtomManager>().m_pAtomPrefab = atom;
		Make("P_GridManager", null, typeof(C_GridManager)).GetComponent<C_GridManager>().m_pCellPrefab = MakePrefab("P_GridCell", typeof(Renderer));
		Make("P_LevelManager", null, typeof(C_LevelManager));
		Make("P_BGModelsManager", null, typeof(C_BGModelsManager));
		C_PauseMenu pause = Make("P_PauseMenu", null, typeof(C_PauseMenu)).GetComponent<C_PauseMenu>();
		GameObject pausePanel = Make("PausePanel", null);
		// Each pause button calls the C_PauseMenu method that has its own name.
		foreach(string method in new[] { "Resume", "Restart", "Quit" })
			Button(method, pausePanel, pause, method);
		CrossHair();

		Make("P_ComplexityText", null, typeof(SpriteText), typeof(C_ComplexityText));
		Make("P_ScorePanel2", null, typeof(SpriteText), typeof(C_ScorePanel2)).GetComponent<SpriteText>().Text = "Fragments 0";
		Make("P_ScorePanel", null, typeof(GUIText), typeof(C_ScorePanel));
		Make("P_Timer", null, typeof(Renderer), typeof(C_Timer));
		Make("P_TimerText", null, typeof(TextMesh), typeof(C_TimerText));
		// The score bar, note placer and gain bar sit at y 9.6, above the top grid row (y 8). The
		// placer is past the last column at x 15.5, and the gain bar is at x 0.
		Make("P_ScoreBar", null).transform.position = new Vector3(7.5f, 9.6f, 0);
		Make("P_NotePlacer", null).transform.position = new Vector3(15.5f, 9.6f, 0);
		Make("P_NoteGainBar", null, typeof(Renderer)).transform.position = new Vector3(0, 9.6f, 0);
		for(int i = 0; i < 2; i++)
			Make("P_BGPlane" + (i + 1), null, typeof(Renderer), typeof(C_BGPLane)).GetComponent<C_BGPLane>().m_ID = i;
	}

	static void BuildEndGame()
	{
		Common(true);
		Make("P_EndGame", null, typeof(C_EndGame));
		GameObject key = Make("P_Button", null, typeof(SpriteText), typeof(Renderer));
		Make("button", key, typeof(C_TyperButton), typeof(UIButton));
		// The key template is registered only after its "button" child is made, unlike MakePrefab,
		// so the child is already in place when it is registered.
		C_Engine.Prefab(key);
		C_Typer typer = Make("P_Typer", null, typeof(C_Typer)).GetComponent<C_Typer>();
		typer.m_pButton = key;
		// The typed name starts empty.
		typer.m_String = "";
		Make("name", typer.gameObject, typeof(SpriteText));
		Button("Delete", typer.gameObject, typer, "Delete");
		Button("Done", typer.gameObject, typer, "Done");
		EmoteManager();
		Make("P_TargetScoreText", null, typeof(TextMesh), typeof(C_TargetScoreText));
	}
}
