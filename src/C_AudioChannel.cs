/*
 * One sound channel on the channel prefab, beside its AudioSource. Init gives the source its clip
 * and pan; Play starts the clip after a delay in samples.
 */
using UnityEngine;

public class C_AudioChannel : MonoBehaviour {
	public AudioSource m_Source;
	
	public void Init(AudioClip clip, float pan) {
		m_Source = GetComponent<AudioSource>();
		m_Source.clip = clip;
		m_Source.pan = pan;
		m_Source.loop = false;
		m_Source.playOnAwake = false;
	}
	
	public void SetPitch(float pitch) {
		m_Source.pitch = pitch;
	}
	
	public void Play(uint delay) {
		m_Source.Play(delay);
	}
}
