/*
 * A music clip with its target volume, which AudioAssistant finds by clip name when fading.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicSound
{
	public AudioClip Sound;
	[Range(0f, 1f)] 
	public float Volume = 1f;
}
