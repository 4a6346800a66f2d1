/*
 * Holds the clip list and normal tempo that C_AudioManager reads; Start sets the tempo to 1.
 */
using UnityEngine;

public class C_AudioSet : MonoBehaviour {
	public AudioClip[] m_Clips;
	public float m_NormalTempo;
	// Use this for initialization
	void Start () {
		m_NormalTempo = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
