/*
 * One inspector-edited group of sounds sharing an Id; AudioAssistant copies SecondsLock, Id and
 * OverlapById into each of its Sounds.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSounds
{
	public string Id;
	public float SecondsLock;
	public bool OverlapById;
	public Sound[] Sounds;


}
