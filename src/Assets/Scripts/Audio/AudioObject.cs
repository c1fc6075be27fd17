/*
 * Plays one Sound on this object's AudioSource for AudioAssistant, and returns itself to the pool
 * by deactivating when done. PlaySound starts a coroutine that waits for a non-looping clip to
 * end. StopSound ends playback at once or by fading. Each path unregisters through RemoveSound
 * before deactivating.
 */
using System.Collections;
using UnityEngine;

public class AudioObject : MonoBehaviour
{

	private AudioAssistant _audioAssistant;
	private AudioSource _audioSource;
	
	private Sound _currSound;

	public void Init(bool mute)
	{
		if (_audioSource == null) {
			_audioSource = GetComponent<AudioSource>();
		}
		
		if (_audioAssistant == null) {
			_audioAssistant = GetComponentInParent<AudioAssistant>();
		}
		
		_audioSource.mute = mute;
	}

	private IEnumerator CheckForCompleation ()
	{
		
		while (_audioSource.isPlaying) {
			_currSound.IsPlaying = true;
			yield return null;
		}
		_audioAssistant.RemoveSound(_currSound);
		gameObject.SetActive(false);
		_currSound.IsPlaying = false;
		
	}
	
	private IEnumerator FrameDelay ()
	{
		// The sound is captured first because _currSound changes if this object is reused during
		// the wait.
		Sound sound = _currSound;
		_audioAssistant.LockSound(_currSound);
		// The coroutine runs on AudioAssistant, so the lock is still released after this object is
		// deactivated.
		yield return new WaitForSeconds(_currSound.SoundLock);
		_audioAssistant.UnlockSound(sound);
		
	}

	private IEnumerator FadeOut () {
		// These coroutines are started and stopped by name, since StopCoroutine with a string only
		// stops coroutines started that way.
		StopCoroutine("CheckForCompleation");
		
		while (_audioSource.volume > 0.1f && _audioSource.isPlaying) {
			_currSound.IsPlaying = true;
			// The volume falls by a share of itself each frame: FadeSpeed 100 at 0.02 s per frame
			// removes 2%, so the fade slows near the 0.1 cutoff.
			_audioSource.volume -= _currSound.FadeSpeed * Time.deltaTime * _audioSource.volume / 100;
			yield return null;
		}

		_audioAssistant.RemoveSound(_currSound);
		gameObject.SetActive(false);
		_currSound.IsPlaying = false;
	}

	public void PlaySound(Sound sound)
	{
		_currSound = sound;
		_audioSource.clip = sound.Audio;
		// The volume is reset from the Sound, so an earlier fade does not carry over when the
		// object is reused.
		_audioSource.volume = sound.Volume;
		_audioSource.loop = sound.Loop;

		_audioSource.Play();
		_currSound.IsPlaying = true;

		if (!sound.Loop) {
			StartCoroutine("CheckForCompleation");
		}


		if (sound.SoundLock != 0f) {
			_audioAssistant.StartCoroutine(FrameDelay());
		}
		
	}

	public void StopSound()
	{
		_audioAssistant.RemoveSound(_currSound);
		
		// With deltaTime 0 the fade would never lower the volume, so playback stops at once
		// instead.
		if (!_currSound.FadeOut || Time.deltaTime == 0) {
			_audioSource.Stop();
			
			gameObject.SetActive(false);
			_currSound.IsPlaying = false;
		} else {
			StartCoroutine("FadeOut");
		}
		
	}

	public Sound CurrSound()
	{
		return _currSound;
	}
	
}
