/*
 * Spawns text emotes from the P_Emote prefab as children of this object, setting their text, white
 * color and base size.
 */
using UnityEngine;
#pragma warning disable 1591

public class C_TextEmoteManager : MonoBehaviour {
	public	GameObject	P_Emote;

	public static C_TextEmoteManager m_Instance {
		get;
		private set;
	}
	private void Awake()					{ m_Instance		= this; }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AddEmote( Vector3 location, string content, float size ) {
		GameObject go;
		
		// Depth is forced to -0.3 whatever the caller passes.
		location.z		= -0.3f;
			
		go	= Instantiate( P_Emote, location, Quaternion.identity ) as GameObject;
		go.transform.parent	= transform;
		go.name	= "P_Emote " + content;
		
		SpriteText st	= go.GetComponent< SpriteText >();
		st.Text			= content;
		
		// Init resets m_Scaler to 0, so the size must be set after it.
		go.GetComponent< C_TextEmote >().Init();
		go.GetComponent< C_TextEmote >().m_Col		= 1.0f;
		go.GetComponent< C_TextEmote >().m_Scaler	= size;
	}
}
