using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SoundEffect {
	public string key;
	public SoundType soundType;
	public AudioClip clip;
	public string pathIfNoClip;
	public bool looping;
	public bool randomPitch;
	public float volume = 1;

}

/// <summary>
/// Singleton that plays music on one source and sound effects on pooled AudioSources added to this
/// GameObject.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	
	public AudioSource musicSource;
    public AudioClip menuMusic;
    public AudioClip gameMusic;

    // List of all the sound effects in the game
	public SoundEffect[] soundEffects;

    // Private variables 
	private Dictionary<string,SoundEffect> soundsDict = new Dictionary<string,SoundEffect>();
	private List<AudioSource> sourceAvail = new List<AudioSource>();
	private List<AudioSource> sourceUsed = new List<AudioSource>();
    private float soundVolume = 1.0f;
	/// <summary>
	/// Music fades up to this level rather than to 1.
	/// </summary>
	private float musicVol = GameConstants.musicVolume;
	
	private void Awake () {

        // Make SoundManager a singleton
        instance = this;

        // Prepare the sound, or throw alert that its been skipped
		foreach (SoundEffect effect in soundEffects) {
			// Entries without a key are dropped; for duplicates only the first entry with a key is
			// kept.
			if (effect.key == null) {
				Debug.LogError("sound effect with no key being skipped ");
				continue;
			}
			if (soundsDict.ContainsKey (effect.key)) {
				Debug.LogError ("Duplicate (" + effect.key + ") key on sound effect " + (effect.clip != null ? effect.clip.name : effect.pathIfNoClip));
				continue;
			}
			// Still registered, so the play methods log the missing clip when the effect is
			// played.
			if (effect.clip == null && effect.pathIfNoClip == null) {
				Debug.LogError ("No clip or path setup on sound effect " + effect.key);
			}
			soundsDict.Add (effect.key, effect);

		}
	}
	
	// Use this for initialization
	private void Start () {
        // Refresh the sound settings
		Refresh();
		// Passing true unmutes music and restores effect volume for each setting that is on.
		PauseMusic(true);
	}

	private void Update () {
	}

    // Used for pause menu, to see if there is a switch to turn off the sound
	public void Refresh () {
        // Check if pref exists, if not then create it. 
        TurnMusicOn(IsMusicEnabled());
        TurnSoundOn(IsSoundEnabled());
    }

    // Is Music enabled in settings
    public bool IsMusicEnabled ()
    {
        // A missing setting is stored as on, so new installs start with music enabled.
        if (!PlayerPrefs.HasKey(GameConstants.PREF_MUSIC))
        {
            PlayerPrefs.SetInt(GameConstants.PREF_MUSIC, 1);
        }
        return PlayerPrefs.GetInt(GameConstants.PREF_MUSIC) == 1;
    }

    // Is sound enabled in settings
    public bool IsSoundEnabled ()
    {
        if (!PlayerPrefs.HasKey(GameConstants.PREF_SOUND))
        {
            PlayerPrefs.SetInt(GameConstants.PREF_SOUND, 1);
        }
        return PlayerPrefs.GetInt(GameConstants.PREF_SOUND) == 1;
    }
    
    // Play the menu background music
    public void PlayMenuMusic() {
        // Asking for the track that is already loaded does nothing, so it does not restart or fade
        // in again.
        if (musicSource.clip == menuMusic) { return; }
        musicSource.Stop();
        musicSource.clip = menuMusic;
        PlayMusic();
    }

    // Play the game background music
    public void PlayGameMusic() {
        if (musicSource.clip == gameMusic) { return; }
        musicSource.Stop();
        musicSource.clip = gameMusic;
        PlayMusic();
    }

    // Slow the music down, for loss
    public void SlowMusic()
    {
        musicSource.pitch = 0.5f;
    }

    // Restore the music to normal, for reset
    public void RestoreMusic()
    {
        musicSource.pitch = 1f;
    }
	
	private void PlayMusic () {
		StartCoroutine(FadeInMusic ());
	}

    // Get the music to fade in
    private IEnumerator FadeInMusic () {
		musicSource.volume = 0;
		musicSource.Play ();
		// Steps the volume once per frame for 50 frames; with musicVol 1 it ends at 49/50 = 0.98,
		// not the full level.
		for (int i = 0; i < 50; i++) {
			musicSource.volume = i * (musicVol / 50);
			yield return null;
		}
	}

    // Toggle the sound setting, and save it
	public void TurnSoundOn (bool on) {
		// Preserve the volume when other sounds 
		//to be played.
		if (on) {
			// Effect volume is applied only when a sound starts, so sounds already playing keep
			// their old volume.
			soundVolume = 1;
			PlayerPrefs.SetInt (GameConstants.PREF_SOUND, 1);
		} else {
			soundVolume = 0;
			PlayerPrefs.SetInt (GameConstants.PREF_SOUND, 0);
		}
		
		PlayerPrefs.Save ();
	}

    // Toggle the music setting, and save it
	public void TurnMusicOn (bool on) {
		musicSource.mute = !on;
		if (on) {
			PlayerPrefs.SetInt (GameConstants.PREF_MUSIC, 1);
		} else {
			PlayerPrefs.SetInt (GameConstants.PREF_MUSIC, 0);
		}
		PlayerPrefs.Save ();
	}

	// Used in pause menu, to turn the music and sound back down.
	public void PauseMusic (bool on) {
		
		// Only settings that are on are changed, so a disabled setting stays silent after
		// resuming.
		if (PlayerPrefs.GetInt (GameConstants.PREF_MUSIC, 0) == 1) {
			musicSource.mute = !on;
		}
		
		if (PlayerPrefs.GetInt (GameConstants.PREF_SOUND, 0) == 1) {
			if (on) {
				soundVolume = 1;
			} else {
				soundVolume = 0;
			}
		}
	}

    // Used in restore volume
    public void SetSoundVolume(float volume) {
        soundVolume = volume;
    }

    // Used to play a sound backwards 
    // Currently only used for talk gain obstacle. 
    public AudioSource PlaySoundEffectBackwards(string key) {
		if (!soundsDict.ContainsKey(key)) {
			Debug.LogError("Attempted to play sound with key " + key + " that hasn't been set up");
			return null;
		}
		SoundEffect effect = soundsDict[key];
		AudioClip clip = effect.clip;
        // Select the resource audioClip 
		if (clip == null) {
			clip = Resources.Load(effect.pathIfNoClip, typeof(AudioClip)) as AudioClip;
		}
		if (clip == null) {
			Debug.LogError("Attempted to play sound with no clip set up, and path " + effect.pathIfNoClip + " that can't be found in Resources");
			return null;
		}
        // Get the  available audio source, the add the rest of the information
		AudioSource source = GetAvailAudioSource(key, effect.looping);
		// Loop is turned off first, because a pooled source may still be set to loop from its last
		// use.
		source.loop = false;
		// The wait runs in scaled time, so clip length times timeScale; at timeScale 0 the source
		// goes back to the pool on the next frame.
		StartCoroutine(CleanUpSound(source, clip.length*Time.timeScale));

		// set vol and volume based on varibles.
		source.volume = effect.volume * soundVolume;
        
		source.clip = clip;
        
        // play backwards (hance negative pitch)
        source.pitch = -1f;
        // Start the sound a third of a second in.
        source.time = 0.33f;
		// Clip and pitch -1 are set before Play, and playback starts at 0.33 seconds so the
		// reversed sound has audio to play.
		source.Play ();
		return source;
	}

    // Used to play sounds that can't layer
    // Current used for death noises
    public AudioSource PlaySoundEffectExclusive(string key) {
		if (!soundsDict.ContainsKey(key)) {
			Debug.LogError("Attempted to play sound with key " + key + " that hasn't been set up");
			return null;
		}
		SoundEffect effect = soundsDict[key];
        // Stop the sound if its playing already
		if (SoundIsPlaying(effect.clip != null ? effect.clip.name : effect.pathIfNoClip)) {
			foreach (AudioSource s in sourceUsed) {
				if (s.clip.name == key) {
					s.Stop();
				}
			}
		}
        // Select the resource audioClip 
		AudioClip clip = effect.clip;
		if (clip == null) {
			clip = Resources.Load(effect.pathIfNoClip, typeof(AudioClip)) as AudioClip;
		}
		if (clip == null) {
			Debug.LogError("Attempted to play sound with no clip set up, and path " + effect.pathIfNoClip + " that can't be found in Resources");
			return null;
		}
        // Get the  available audio source, the add the rest of the information
        AudioSource source = GetAvailAudioSource(key, effect.looping);
		source.loop = false;
		StartCoroutine(CleanUpSound(source, clip.length * Time.timeScale));

		// set vol and volume based on varibles.
		source.volume = effect.volume * soundVolume;

		source.clip = clip;
		source.time = 0;
		source.pitch = 1;
		source.Play ();
		return source;
	}

    // Used to play a sound effect
    public AudioSource PlaySoundEffect(string key, float loopingDuration = 0, bool exclusive = false) {
		if (!soundsDict.ContainsKey(key)) {
			Debug.LogError("Attempted to play sound with key " + key + " that hasn't been set up");
			return null;
		}
		SoundEffect effect = soundsDict[key];
        // Stop the sound if its playing already
		if (SoundIsPlaying(effect.clip != null ? effect.clip.name : effect.pathIfNoClip) && exclusive) {
			foreach (AudioSource s in sourceUsed) {
				if (s.clip.name == key) {
					s.Stop();
				}
			}
		}
        // Select the resource audioClip 
		AudioClip clip = effect.clip;
		if (clip == null) {
			clip = Resources.Load(effect.pathIfNoClip, typeof(AudioClip)) as AudioClip;
		}
		if (clip == null) {
			Debug.LogError("Attempted to play sound with no clip set up, and path " + effect.pathIfNoClip + " that can't be found in Resources");
			return null;
		}
        // Get the  available audio source, the add the rest of the information
        AudioSource source = GetAvailAudioSource(key, effect.looping);
		// Only looping effects given a duration loop; that duration is in scaled seconds, then the
		// source is stopped.
		if (!effect.looping || loopingDuration == 0) {
			source.loop = false;
			StartCoroutine(CleanUpSound(source, clip.length*Time.timeScale));
		} else {
			source.loop = true;
			StartCoroutine(CleanUpSound(source, loopingDuration, true));
		}
		source.volume = effect.volume * soundVolume;

		source.clip = clip;
		source.time = 0;
		// A pitch between 0.9 and 1.1 keeps repeated sounds from sounding the same.
		source.pitch = effect.randomPitch ? Random.Range(0.9f,1.1f) : 1;
		source.Play ();
		return source;
	}

    // Used for seal sounds, as they change depending on the seal
	public AudioSource PlaySealSoundEffect(string key, float loopingDuration = 0, bool exclusive = false) {
		string sealName = PlayerInventory.instance.GetEquippedSealName();
		if (!soundsDict.ContainsKey(key)) {
			Debug.LogError("Attempted to play sound with key " + key + " that hasn't been set up");
			return null;
		}
		SoundEffect effect = soundsDict[key];
        // Stop the sound if its playing already
		if (SoundIsPlaying(effect.clip != null ? effect.clip.name : effect.pathIfNoClip)) {
			foreach (AudioSource s in sourceUsed) {
				if (s.clip.name == key) {
					s.Stop();
				}
			}
		}
		AudioClip clip = null;

        // Select the resource audioClip. Check if there is a custom one, 
        // otherwise use the base sound
        if (GameConstants.SpecificSoundsSeals.Contains(sealName))
        {
            clip = Resources.Load("SealSounds/" + sealName + "_" + effect.pathIfNoClip, typeof(AudioClip)) as AudioClip;
        } else
        {
            clip = Resources.Load("SealSounds/" + effect.pathIfNoClip, typeof(AudioClip)) as AudioClip;
        }

        // Error if file is missing
		if (clip == null) {
			Debug.LogError("Attempted to play sound with no clip set up, and path " + effect.pathIfNoClip + " that can't be found in Resources");
			return null;
		}
        // Get the  available audio source.
		AudioSource source = GetAvailAudioSource(key, effect.looping);
		source.loop = false;
		StartCoroutine(CleanUpSound(source, clip.length*Time.timeScale));
		// Adjust volume based on settings
		source.volume = effect.volume * soundVolume;

		source.clip = clip;
		source.time = 0;
		source.pitch = effect.randomPitch ? Random.Range(0.9f,1.1f) : 1;
		source.Play ();
		return source;
	}

    // Used to check if a sound is playing. 
	private bool SoundIsPlaying (string clipName) {
		// Compares clip names, so any source that has played that clip before counts as playing.
		foreach (AudioSource s in sourceUsed) {
			if (s.clip.name == clipName) {
				return true;
			}
		}
		return false;
	}

    // Gets an audio source to play the sound
    // Returns one if there is any available
    // Creates one otherwise.
	private AudioSource GetAvailAudioSource (string key, bool forLooping) {
		// The pool grows without limit, so a source is added whenever every one is in use.
		if (sourceAvail.Count == 0) {
			AudioSource newSrc = gameObject.AddComponent<AudioSource>();
			sourceAvail.Add(newSrc);
		}
		AudioSource source = sourceAvail[0];
		sourceAvail.Remove(source);
		sourceUsed.Add(source);
		return source;
	}

    // Clean up the sound once its done, or looping needs to stop
	private IEnumerator CleanUpSound (AudioSource source, float duration, bool isLooping = false) {
		// A source becomes available only after this wait, even if it was stopped early.
		yield return new WaitForSeconds(duration);
		if (isLooping) {
			source.Stop();
		}
		sourceAvail.Add(source);
		sourceUsed.Remove(source);
	}
    
    // Get the volume (0v or 1v)
    public float GetSoundVolume() {
        return soundVolume;
    }
}
