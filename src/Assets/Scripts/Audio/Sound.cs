/*
 * Settings for one clip. Id, SoundLock and OverlapById are filled in from its group, and
 * AudioObject keeps IsPlaying up to date.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound
{

	public bool IsPlaying;
	public bool Loop;

	public AudioClip Audio;
	[Range(0f, 1f)] 
	public float Volume = 1f;

	
	public int OverlapAmount;
	public bool FadeOut;
	public float FadeSpeed;
	public float SoundLock;

	public string Id;
	public bool OverlapById;
}
