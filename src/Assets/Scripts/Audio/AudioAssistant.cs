/*
 * Plays all game audio from pooled AudioObjects, with one looping source kept for music. Awake
 * builds a table of sound groups keyed by Id. Shot picks a sound from a group, and AddSound
 * applies the group's overlap limit and lock before handing the sound to a pooled AudioObject.
 * That object reports back through RemoveSound when it ends. _activeSounds holds the playing
 * objects per Id, and _lockedSounds holds the lock flags that AudioObject sets for SecondsLock
 * seconds. Music changes go through a one-second fade out and fade in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioAssistant : MonoBehaviour {

	public static AudioAssistant Main;

	private AudioSource _music;
	private AudioSource Sfx;

	public bool PlayStartMusic;
	
	public MusicSound[] Music;
	public GameSounds[] GameSounds;

	public bool mute;

	private string currentTrack;
	private IEnumerator _crossFade;
	
	private bool _muteSfx = false;

	private Dictionary<string, Sound[]> _audioData;
	private Dictionary<string, List<AudioObject>> _activeSounds = new Dictionary<string, List<AudioObject>>();
	private Dictionary<string, bool> _lockedSounds = new Dictionary<string, bool>();
	
	private ObjectsPool _soundPool;
	void Awake () {
		// Main is set here, so other scripts must not use it before this Awake has run.
		Main = this;
		
		_soundPool = GetComponent<ObjectsPool>();
		_soundPool.initPool();
		
		// The music source comes from the same pool as effects but is never registered in
		// _activeSounds, so the overlap checks ignore it.
		_music = _soundPool.GetObjectForType("AudioObject").GetComponent<AudioSource>();
		_music.loop = true;
		
		
		_audioData = new Dictionary<string, Sound[]>();
		foreach (GameSounds gameSound in GameSounds)
		{
			// Dictionary.Add throws on a repeated Id, which is how duplicate groups are detected.
			// A duplicate group is logged and skipped entirely.
			try
			{
				_lockedSounds.Add(gameSound.Id,false);
			}
			catch (Exception)
			{
				Debug.LogError("<color=green><b>AudioAssistantError</b></color>: The key \""+gameSound.Id+"\" already exists");
				continue;
			}
			
			_audioData.Add(gameSound.Id,gameSound.Sounds);
			// Group settings are copied into each Sound so that AudioObject and the overlap checks
			// can read them from the sound alone.
			foreach (Sound sound in gameSound.Sounds)
			{
				sound.SoundLock = gameSound.SecondsLock;
				sound.Id = gameSound.Id;
				sound.OverlapById = gameSound.OverlapById;
			}
		}

		// A missing Mute key reads as 0, so audio starts unmuted.
		mute = PlayerPrefs.GetInt("Mute") == 1 ? true : false;
	}

	/// <summary>
	/// Looks up the configured volume by clip name; clips not listed in Music play at full volume
	/// 1.
	/// </summary>
	float GetVolume (AudioClip to)
 {
	foreach (MusicSound musicSound in Music)
	{
		if (musicSound.Sound.name == to.name)
		{
			return musicSound.Volume;
		}
	}
	return 1;
 }

	public void StopMusic () {
		_music.clip = null;
	}
	
	public void PlayMusic (string track)
	{
		// An empty track leaves currentTrack unchanged, so MuteButton can restore it later.
		if (track != string.Empty) {
			currentTrack = track;
		}
		AudioClip music = null;
		// Names other than these two leave music null, and CrossFade then fades out and stops.
		switch (track)
		{
			case "WorldSelect":
				music = Main.Music[0].Sound;
				break;
			case "Game":
				music = Main.Music[1].Sound;
				break;
		}

		// Stopping the previous fade keeps two coroutines from fighting over the volume.
		if (_crossFade != null) {
			StopCoroutine(_crossFade);
		}
		_crossFade = Main.CrossFade(music);
		StartCoroutine(_crossFade);
	}

	IEnumerator CrossFade (AudioClip to)
	{
		// Asking for the clip that is already playing only restores its volume, without restarting
		// it.
		if (_music.clip != null && to && to.name == _music.clip.name) {
			_music.volume = GetVolume (to);
			yield break;
		}
		
		float delay = 1;
		if (_music.clip != null) {
			while (delay > 0) {
				_music.volume = delay * GetVolume (_music.clip);
				// Unscaled delta time keeps fades running while the game is paused with timeScale
				// 0.
				delay -= Time.unscaledDeltaTime;
				yield return 0;
			}
		}
		_music.clip = to;
		if (to == null || mute) {
			_music.Stop();
			yield break;
		}
		delay = 0;
		// The source is started here only when PlayStartMusic is set; otherwise the fade-in raises
		// the volume of a source this method does not start.
		if (!_music.isPlaying && PlayStartMusic) {
			_music.Play ();
		}
		while (delay < 1) {
			_music.volume = delay * GetVolume (_music.clip);
			delay += Time.unscaledDeltaTime;
			yield return 0;
		}
		_music.volume = GetVolume (_music.clip);
	}
	
	public void Shot (string soundGroup, bool withLoop = false)
	{
		

		if (!_audioData.ContainsKey(soundGroup)) {
			return;	
		} 
		
		if (_audioData[soundGroup].Length == 0) {
			return;
		}
		
		// Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
		// be chosen.
		Sound sound = _audioData[soundGroup][UnityEngine.Random.Range(0,_audioData[soundGroup].Length)];
		
		if (sound.Audio == null) {
			return;
		}
		
		AddSound(sound);
	}
	

	
	public void Shot (string soundGroup, int index)
	{

		
		if (!_audioData.ContainsKey(soundGroup)) {
			return;	
		} 
		
		// Indexes past the end of the group are ignored.
		if (_audioData[soundGroup].Length <= index) {
			
			return;
		}
		
		Sound sound = _audioData[soundGroup][index];
		if (sound.Audio == null) {
			return;
		}
		
		AddSound(sound);
	}
	

	
	public void ShotStop(string soundGroup)
	{
		if (!_activeSounds.ContainsKey(soundGroup)) {
			return;
		} 
	

		
		// Stops the oldest registered player of the group, at index 0. StopSound then removes it
		// from the list.
		if ( _activeSounds[soundGroup].Count > 0 ) {
			_activeSounds [soundGroup] [0].StopSound ();
	


		}
	}
	
	public void MuteButton() {
		mute = !mute;
		PlayerPrefs.SetInt("Mute", mute ? 1 : 0);
		PlayerPrefs.Save();
		// Muting passes an empty track, so CrossFade receives null and fades the music out;
		// unmuting replays the stored track.
		PlayMusic(mute ? string.Empty : currentTrack);
	}

	public void AddSound(Sound sound)
	{
		// When the group is full, a locked group drops the new sound; otherwise one playing copy
		// is stopped to make room.
		if (sound.OverlapById ? !CanAddSoundById(sound) : !CanAddSound(sound))
		{
			if (_lockedSounds[sound.Id]) {
				return;
			} else {
				
				AudioObject audioObject = sound.OverlapById ? GetAliveSimilarById(sound) : GetAliveSimilar(sound);
				
				audioObject.StopSound();
				
				
			}
		}
		
		AudioObject gameObjectAudio = _soundPool.GetObjectForType("AudioObject").GetComponent<AudioObject>();
		gameObjectAudio.Init(_muteSfx);
		gameObjectAudio.PlaySound(sound);
		
		if (!_activeSounds.ContainsKey(sound.Id)) {
			_activeSounds[sound.Id] = new List<AudioObject>();
		}
		_activeSounds[sound.Id].Add(gameObjectAudio);
	}

	public void RemoveSound (Sound sound)
	{
		
		if (!_activeSounds.ContainsKey(sound.Id)) {
			return;
		} 
		

		for (int i = 0 ; i < _activeSounds[sound.Id].Count ; i++) {
			// Matches by clip reference and removes only the first match.
			if (_activeSounds[sound.Id][i].CurrSound().Audio == sound.Audio) {
				_activeSounds[sound.Id].RemoveAt(i);
				break;
			}
		}
		
		// An emptied list is removed, so ContainsKey means the Id has something playing.
		if (_activeSounds[sound.Id].Count == 0) {
			_activeSounds.Remove(sound.Id);
		}

	}

	public bool CanAddSound(Sound sound)
	{
		
		if (!_activeSounds.ContainsKey(sound.Id)) {
			return true;
		} 
		
		int similarAmount = 0;
		for (int i = 0 ; i < _activeSounds[sound.Id].Count ; i++) {
			if (_activeSounds[sound.Id][i].CurrSound().Audio.name == sound.Audio.name) {
				similarAmount++;
				// Only copies with the same clip name count, and the check fails once the count
				// exceeds the amount. So OverlapAmount 0 lets one copy play, and 1 lets two play.
				if (similarAmount > sound.OverlapAmount) {
					return false;
				}
			}
		}
		return true;
		
	}
	
	public bool CanAddSoundById(Sound sound)
	{
		if (!_activeSounds.ContainsKey(sound.Id)) {
			return true;
		} 
		
		int similarAmount = 0;
		for (int i = 0 ; i < _activeSounds[sound.Id].Count ; i++) {
			
			// Every active sound of the Id counts, whatever its clip, so the result amounts to
			// Count <= OverlapAmount.
			similarAmount++;
			if (similarAmount > sound.OverlapAmount) {
				return false;
			}
			
		}
		return true;
	}
	
	/// <summary>
	/// Returns first audioObject with same audio, if none returns null 
	/// </summary>
	/// <param name="sound"></param>
	/// <returns></returns>
	public AudioObject GetAliveSimilar(Sound sound)
	{
		if (!_activeSounds.ContainsKey(sound.Id)) {
			return null;
		} 
		

		
		for (int i = 0 ; i < _activeSounds[sound.Id].Count ; i++) {
			if (_activeSounds[sound.Id][i].CurrSound().Audio == sound.Audio) {
				return _activeSounds[sound.Id][i];
			}
		}
		return null;
	}
	
	public AudioObject GetAliveSimilarById(Sound sound)
	{
		if (!_activeSounds.ContainsKey(sound.Id)) {
			return null;
		} 

		// Returns the oldest player of the group.
		return _activeSounds[sound.Id][0];
	}

	public void LockSound(Sound sound)
	{
		_lockedSounds[sound.Id] = true;
	}
	
	public void UnlockSound(Sound sound)
	{
		_lockedSounds[sound.Id] = false;
	}

	public void MuteMusic(bool value)
	{
		_music.mute = value;
	}
	
	public void MuteSfx (bool value)
	{
		_muteSfx = value;
		// Inactive children are included so pooled players are muted too. The music source is
		// excluded by instance ID, and _muteSfx covers players initialised later.
		AudioSource[] audioSources = GetComponentsInChildren<AudioSource>(true);
		foreach (var audioSource in audioSources)
		{
			if (audioSource.GetInstanceID() != _music.GetInstanceID()) {
				audioSource.mute = value;
			}
			
		}
	}

}
