// Stand-in for the Audio Toolkit's AudioController: Play logs the sound, and each category keeps
// the volume set for it. Only the members the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class AudioController
{
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID) => Engine.Log("sound", audioID);

	public static void SetCategoryVolume(string category, float volume) => categoryVolumes[category] = volume;
}
