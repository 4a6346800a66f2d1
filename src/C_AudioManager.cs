/*
 * Drives the game's audio clock. A looping metronome clip is the timing source, and FixedUpdate
 * polls its sample position to detect each wrap, which advances a 16-step beat and a bar count. On
 * each wrap it plays explosion sounds for active chains, plays the sequencer notes in m_Sequence,
 * flushes queued quantized core sounds and plays end-of-stage warning ticks. It also schedules
 * Ticker to pass the new beat to the player and the grid. Reset must build one channel per level
 * clip and per core clip before anything plays. Update eases pitch and tempo toward the targets
 * set by SlowDown, SpeedUp, Halt and Freeze, and reverts them once the effect runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_AudioManager : MonoBehaviour {
	public AudioClip m_MetronomeClip;
	public AudioClip[] m_Clips;
	public AudioSource m_ASMetronome;
	public AudioSource[] m_ASSamples;
	public int m_NumClips;
	public int m_NumCoreAudio;
	public int m_MS;
	public int m_MSCatch;
	public int m_SampleLength;
	public int m_Beat;
	public int m_Bar;
	public bool[,] m_SequenceCells;
	public bool[,] m_Sequence;
	public int m_HasLooped;
	public GameObject m_AudioSet;
	public GameObject m_CoreAudioSet;
	public GameObject m_pChannelPrefab;
	public C_AudioChannel[] m_AudioChannels;
	public C_AudioChannel[] m_CoreAudio;
	public float m_Pitch;
	public float m_TargetPitch;
	public float m_NormalPitch;
	public float m_Tempo;
	public float m_TargetTempo;
	public float m_NormalTempo;
	public float m_ChangeDuration;
	public bool m_Frozen;
	public int m_WhichTempoChange;

	public int m_CatchMargin = 5000; //how many samples before and after any given position in a clip to clip it so that it is good for playback at alternate tempos
	public bool m_Active;

	/// <summary>
	/// Core channel indices queued by PlayCoreAudio with quantized set; CheckQuantized plays them
	/// all on the next sequencer note and empties the list.
	/// </summary>
	public List<int> m_Quantized = new List<int>();
	
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start onward.
	/// </summary>
	public static C_AudioManager m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		Init();
	}
	
	void Init() {
		Reset();
	}
	
	public void Reset() {
		C_AudioSet AS = m_AudioSet.GetComponent<C_AudioSet>();
		m_WhichTempoChange = 0;
		
		// The level chosen in C_Persist supplies the ambient clip set in place of m_AudioSet's,
		// and its tempo then replaces the set's m_NormalTempo.
		GameObject levelAudioSet = C_Persist.m_Instance.ReturnLevel().m_AudioSet;	
		AS = levelAudioSet.GetComponent<C_AudioSet>();
		
		m_NormalTempo = AS.m_NormalTempo;
		m_NormalTempo = C_Persist.m_Instance.ReturnLevel().m_Tempo;
		
		m_Active = false;
		
		m_NormalPitch = 1.0f;
		
		m_Frozen = false;
		m_NumClips = AS.m_Clips.Length;
		// Starting just below the normal tempo leaves m_Tempo under its target, so the first
		// Update ramps it up and calls SetTempo.
		m_Tempo = m_NormalTempo-0.1f;
		m_TargetTempo = m_NormalTempo;
		m_Pitch = 1.0f;
		m_TargetPitch = 1.0f;
		
		m_Beat = 0;
		m_Bar = 0;
		m_HasLooped = 0;
		
		// Sample count of one metronome loop; FixedUpdate treats each wrap of this clip as one
		// beat.
		m_SampleLength = m_MetronomeClip.samples;
		m_MSCatch = 100;
		
		m_MS = 0; //audio reference - refered from at multiple rates for accuracy
		
		// The metronome loops forever and its pitch is the game tempo, set by SetTempo.
		m_ASMetronome = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		m_ASMetronome.clip = m_MetronomeClip;
		m_ASMetronome.loop = true;
		m_ASMetronome.playOnAwake = false;
		m_ASMetronome.volume = 0.2f;
		m_ASMetronome.Play();
		
		//ambient
		m_AudioChannels = new C_AudioChannel[m_NumClips];
		// Pans the first nine ambient channels evenly from -0.8 in steps of 0.8/9*2, about 0.178,
		// so channel 8 sits near 0.62; channels from index 9 on get pan 100, passed to Init
		// unchanged.
		float pan = -0.8f;
		float dpan = (0.8f/9)*2;
		for(int c = 0; c < m_NumClips; c++) {
			GameObject channel = Instantiate(m_pChannelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			channel.transform.parent = transform;	
			channel.name = "P_AudioChannel "+c;
			if(c > 8) {
				pan = 100;	
			}
	
			channel.GetComponent<C_AudioChannel>().Init(AS.m_Clips[c],pan);
			
			pan += dpan;	
			m_AudioChannels[c] = channel.GetComponent<C_AudioChannel>();
		}
		
		//core
		AS = m_CoreAudioSet.GetComponent<C_AudioSet>();
		m_NumCoreAudio = AS.m_Clips.Length;
		m_CoreAudio = new C_AudioChannel[m_NumCoreAudio];
		for(int c = 0; c < m_NumCoreAudio; c++) {
	
			GameObject channel = Instantiate(m_pChannelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			channel.transform.parent = transform;	
			channel.name = "P_CoreAudio "+c;
			// Core clip 0 gets pan 100 like the pad channels, and every other core clip gets 0.
			if(c == 0) {
				channel.GetComponent<C_AudioChannel>().Init(AS.m_Clips[c],100);
			}else {
				channel.GetComponent<C_AudioChannel>().Init(AS.m_Clips[c],0);	
			}

			
			m_CoreAudio[c] = channel.GetComponent<C_AudioChannel>();
		}
		
		// Sequencer grid with one row per ambient clip and 16 steps per bar. m_SequenceCells marks
		// cells that may take notes; Random.Range(0,100) returns 0 to 99, so values 91 to 99
		// disable about 9% of them.
		m_Sequence = new bool[m_NumClips,16];
		m_SequenceCells = new bool[m_NumClips,16];
		for(int q = 0; q < m_NumClips; q++) {
			for(int z = 0; z < 16; z++) {
				m_SequenceCells[q,z] = true;
				m_Sequence[q,z] = false;
				if(Random.Range(0,100) > 90)	m_SequenceCells[q,z] = false;
			}
		}	
	}
	
	
	/// <summary>
	/// Turns on roughly 9% of the enabled cells and leaves existing notes in place.
	/// </summary>
	public void SpamFill()
	{
		for(int q = 0; q < m_NumClips; q++) {
			for(int z = 0; z < 16; z++) {
				if(Random.Range(0,100) > 90)	{
					if(m_SequenceCells[q,z]) {
						m_Sequence[q,z] = true;
					}
				}
			}
		}			
		
	}
	
	void OnDisable() {
		m_ASMetronome.Stop();
		
	}
	
	/// <summary>
	/// Clears the notes but keeps the m_SequenceCells mask.
	/// </summary>
	public void ClearSequence() {
		for(int q = 0; q < m_NumClips; q++) {
			for(int z = 0; z < 16; z++) {
				m_Sequence[q,z] = false;
			}
		}	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Starts the clock once the fade-in finishes, unless the bar count has already reached 10.
		if(C_Fade.m_Instance.m_Done && !m_Active) {
			if(m_Bar < 10) {
				m_Active = true;
				m_ASMetronome.Play();
			}
		}
		
		if(m_Frozen) {
			C_BackRender.m_Instance.m_Blur = 0.5f;	
		}
		
		// Pitch and tempo each move toward their target at 1 unit per second and clamp on arrival;
		// for example, SpeedUp from pitch 1 to 2 takes about one second.
		if(m_Pitch > m_TargetPitch) {
			m_Pitch -= 1.0f*Time.deltaTime;
			if(m_Pitch <= m_TargetPitch) {
				m_Pitch = m_TargetPitch;	
			}
			SetPitch();
		}else if(m_Pitch < m_TargetPitch) {
			m_Pitch += 1.0f*Time.deltaTime;
			if(m_Pitch >= m_TargetPitch) {
				m_Pitch = m_TargetPitch;	
			}	
			SetPitch();
		}
		
		if(m_Tempo > m_TargetTempo) {
			m_Tempo -= 1.0f*Time.deltaTime;
			if(m_Tempo <= m_TargetTempo) {
				m_Tempo = m_TargetTempo;	
			}			
			SetTempo();
		}else if(m_Tempo < m_TargetTempo) {
			m_Tempo += 1.0f*Time.deltaTime;
			if(m_Tempo >= m_TargetTempo) {
				m_Tempo = m_TargetTempo;	
			}			
			SetTempo();
		}
				
		
		// m_ChangeDuration counts up to 5 seconds after an effect, and crossing 5 restores normal
		// pitch, tempo and freeze state. Halt sets it to -10, so its effect lasts about 15
		// seconds.
		if(m_ChangeDuration < 5.0f) {
			m_ChangeDuration += 1.0f*Time.deltaTime;
			if(m_ChangeDuration > 5.0f) {
				//we're done here;
				m_TargetPitch = 1.0f;
				m_TargetTempo = m_NormalTempo;
				m_Frozen = false;
				m_WhichTempoChange = 0;
			}
		}

	}
	

	/// <summary>
	/// A tempo target of 0 ramps the metronome pitch down to 0 until the revert.
	/// </summary>
	public void Halt() {
		m_TargetPitch = 0.5f;
		m_TargetTempo = 0.0f;
		m_ChangeDuration = -10.0f;
		m_WhichTempoChange = -2;
	}
	
	public void SlowDown() {
		m_TargetPitch = 0.5f;
		m_TargetTempo = m_NormalTempo*0.75f;
		m_ChangeDuration = 0;
		m_WhichTempoChange = -1;
	}
		
	public void SpeedUp() {
		m_TargetPitch = 2.0f;
		m_TargetTempo = m_NormalTempo*1.25f;
		m_ChangeDuration = 0;
		m_WhichTempoChange = 1;
	}
	
	/// <summary>
	/// Leaves tempo alone; while frozen, FixedUpdate stops advancing m_Beat, so the same step
	/// repeats on each loop.
	/// </summary>
	public void Freeze() {
		m_Frozen = true;
		m_ChangeDuration = 0;
		C_BackRender.m_Instance.m_Blur = 0.7f;
		m_WhichTempoChange = 99;
	}
	

	
	
	///////////////////////////SPEED SETTING
	void SetPitch() {
		// Any pitch change brightens the background, and C_BackRender then decays m_Blur back to
		// normal.
		C_BackRender.m_Instance.m_Blur = 0.7f;
		
		//ambient
		for(int c = 0; c < m_NumClips; c++) {
				m_AudioChannels[c].SetPitch(m_Pitch);
		}
		//core
		for(int c = 0; c < m_NumCoreAudio; c++) {
				m_CoreAudio[c].SetPitch(m_Pitch);
		}
	}
	
	void SetTempo() {
		// Metronome pitch is the tempo: a higher pitch plays the loop faster, so beats come
		// sooner.
		m_ASMetronome.pitch = m_Tempo;	
	}
	
	
	////////////////////////TICKERS TO SYNC SAMPLES / GAME CODE
	
	void Ticker() {
		// Run by Invoke from FixedUpdate after the new m_Beat has been set.
		C_Player.m_Instance.NewBeat();
		C_GridManager.m_Instance.NewBeat(m_Beat);
	}
	
	void PlayPad(uint delay) {
		// The integer Random.Range excludes its upper bound, so this picks ambient channel 9, 10
		// or 11.
		int which = Random.Range(9,12);
		m_AudioChannels[which].Play(delay);		
	}
	
	void PlayChannel(int channel, uint delay) {
		m_AudioChannels[channel].Play(delay);
	}
	
	/// <summary>
	/// Unquantized sounds play at once; quantized ones wait for the next sequencer note in
	/// FixedUpdate.
	/// </summary>
	public void PlayCoreAudio(int channel, bool quantized) {
		
		
		if(quantized) {
			m_Quantized.Add(channel);
		}else {
			m_CoreAudio[channel].Play(0);
		}
	}
	
	/// <summary>
	/// catchup delays each sound by the samples left before the loop wraps, the same delay the
	/// sequencer notes use.
	/// </summary>
	void CheckQuantized(uint catchup) {
		for(int q = 0; q < m_Quantized.Count; q++) {
			m_CoreAudio[m_Quantized[q]].Play(catchup);
		}
		m_Quantized.Clear();
	}


	////////////////////MAIN LOOP
	void FixedUpdate () {
		// While inactive, the metronome is stopped on every fixed step, so the clock cannot run
		// before the fade ends.
		if(!m_Active) {
			m_ASMetronome.Stop(); return;	
		}
		
		m_MS = m_ASMetronome.timeSamples;
		
		uint catchup = 0;
		
		float tickerDelay = 0;
		
		// m_HasLooped allows one beat per loop: it is set when the end window is entered and
		// cleared once the position has wrapped into the first m_CatchMargin samples.
		if(m_MS < m_CatchMargin && m_HasLooped == 1) {
			m_HasLooped = 0;	
		}
		
		// A beat fires on the first fixed step within m_CatchMargin samples of the loop end. For
		// example, with a 44100-sample clip and margin 5000, position 40000 gives catchup 4100
		// samples and a Ticker delay of 4100/44100 seconds.
		if(m_MS > m_SampleLength-m_CatchMargin) {
			
			m_MSCatch = m_MS;
			if(m_HasLooped == 0) {
				
				tickerDelay = (m_SampleLength-m_MS);
				tickerDelay = tickerDelay/m_MetronomeClip.frequency;
				catchup = (uint)(m_SampleLength-m_MS);
				if(!m_Frozen) {
					m_Beat++; 	
				}
				
				// Outside free play the last four bars warn with core sound 6. With m_NumBars 20,
				// bars 16 to 19 play on beat 16, bar 17 adds beat 8, bar 18 adds beats 4, 8 and
				// 12, and bar 19 adds every even beat; the text shows on beat 16 of bars 16 to 18.
				int MaximumBars = C_Persist.m_Instance.m_NumBars;

				if(m_Bar > MaximumBars-5 && m_Bar < MaximumBars && !C_Persist.m_Instance.m_FreePlay) {
					
					
					if(m_Beat > 15) {
						m_CoreAudio[6].Play(catchup);
						if(m_Bar < MaximumBars-1) {
							C_TextEmoteManager.m_Instance.AddEmote(new Vector3(8,0.34f, -0.2f), "TIME WARNING", 2.0f);
						}
					}
					if(m_Bar == MaximumBars-3 && m_Beat == 8) {
						m_CoreAudio[6].Play(catchup);	
					}
					if(m_Bar == MaximumBars-2) {
						if(m_Beat == 8 ||m_Beat == 4||m_Beat == 12) {
							m_CoreAudio[6].Play(catchup);	
						}	
					}
					if(m_Bar == MaximumBars-1) {
						if(m_Beat == 2|| m_Beat == 4 ||m_Beat == 6 ||m_Beat == 8||m_Beat == 10||m_Beat == 12||m_Beat == 14||m_Beat == 16) {
							m_CoreAudio[6].Play(catchup);	
						}
					}
				}
				
				
				
				// After its 16th increment the beat wraps to 0 and the bar advances, capped at 40,
				// so sequencer steps play in the order 1 to 15, then 0. The pad plays only when
				// more than 10 grid cells are full.
				if(m_Beat > 15) {
					
					m_Beat = 0;
					if(C_GridManager.m_Instance.m_FullCells > 10)	PlayPad(catchup);
					m_Bar++;
					if(m_Bar > 40)
						m_Bar = 40;
				}
				m_HasLooped = 1;

				Invoke("Ticker",tickerDelay);
				
				//chain sfx
				// Every exploding chain replays core sound 0, pitched up by half its multiplier:
				// multiplier 3 gives pitch 2.5.
				for(int c = 0; c < C_Player.m_Instance.m_NumChains; c++) {
					
					if(C_Player.m_Instance.m_C_Chains[c].m_Banging > -1) {
						float multiplier = C_Player.m_Instance.m_C_Chains[c].m_Multiplier;
						multiplier /= 2;
						m_CoreAudio[0].SetPitch(1+multiplier);
						m_CoreAudio[0].Play(catchup);
					}
				}
			
				// Only the first nine rows are sequenced, and the pads use rows 9 to 11. Queued
				// quantized sounds play with the first note found on this step and stay queued if
				// the step is empty.
				for(int c = 0; c < 9; c++) {
					if(m_Sequence[c,m_Beat]) {
						PlayChannel(c,catchup);
						CheckQuantized(catchup);
					}
				}
			}
		}
		
	}
}
