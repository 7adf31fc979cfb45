using UnityEngine;
using System.Collections;

/// <summary>
/// Music or ambience on an audio prefab, kept across scenes so the track carries on; fades run
/// over fadeTime and a new fade replaces the running one.
/// </summary>
public class sharedAudio : MonoBehaviour
{
	public float fadeTime = 1.0f;

	private AudioSource source;
	private float fullVolume;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		source = GetComponent<AudioSource>();
		fullVolume = source.volume;
	}

	public void Play()
	{
		StopCoroutine("CoFade");
		source.volume = fullVolume;
		source.Play();
	}

	/// <summary>
	/// Starts the track from silence, or raises it from where it is when it is already playing.
	/// </summary>
	public void FadeIn()
	{
		StopCoroutine("CoFade");
		if (!source.isPlaying)
		{
			source.volume = 0;
			source.Play();
		}
		StartCoroutine("CoFade", fullVolume);
	}

	public void FadeOut()
	{
		StopCoroutine("CoFade");
		StartCoroutine("CoFade", 0.0f);
	}

	IEnumerator CoFade(float target)
	{
		float start = source.volume;

		for (float time = 0; time < fadeTime; time += Time.deltaTime)
		{
			source.volume = start + (target - start) * (time / fadeTime);
			yield return null;
		}

		source.volume = target;

		if (target == 0)
		{
			source.Stop();
		}
	}
}
