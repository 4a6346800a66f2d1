// Stand-in for the Unity engine (not Unity's code): clips and sources. A playing source moves
// its sample position each frame; a sound that does not loop prints "sound <clip name>".
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples;
		public int frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		public float pitch = 1;
		public float pan;
		public bool isPlaying;
		double m_Position;

		public int timeSamples
		{
			get { return (int)m_Position; }
			set { m_Position = value; }
		}

		public void Play()
		{
			isPlaying = true;
			m_Position = 0;
			if(!loop)
				Console.WriteLine("sound " + clip.name);
		}

		public void Play(ulong delay) { Play(); }

		public void Stop()
		{
			isPlaying = false;
			m_Position = 0;
		}

		/// <summary>
		/// Moves on by frequency × seconds × pitch samples, wrapping when it loops and stopping at the end when not.
		/// </summary>
		internal void Advance(float seconds)
		{
			if(!isPlaying || clip == null)
				return;
			m_Position += clip.frequency * seconds * pitch;
			if(m_Position < clip.samples)
				return;
			if(loop)
				m_Position %= clip.samples;
			else
				Stop();
		}
	}
}
