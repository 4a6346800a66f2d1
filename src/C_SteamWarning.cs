using UnityEngine;
#pragma warning disable 1591

public class C_SteamWarning : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Until C_Persist exists, the label keeps its scene text.
		if( C_Persist.m_Instance != null ) {
			if( C_Persist.m_Instance.m_HaveSteam ) {
				GetComponent< SpriteText >().Text	= string.Empty;
			} else {
				GetComponent< SpriteText >().Text	= "Warning: unable to connect to steam\nachievements will not be recorded";
			}
		}
	}
}
