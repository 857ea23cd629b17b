using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one random clip of the list for the system language (the default list otherwise)
/// through its AudioSource.
/// </summary>
public class LocalizedRandomAudioClips : MonoBehaviour_CustomBase {
	[Serializable]
	public class LanguageClips {
		public SystemLanguage language;
		public List<AudioClip> clips = new List<AudioClip>();
	}

	public AudioSource audioSource;
	public List<AudioClip> defaultClips = new List<AudioClip>();
	public List<LanguageClips> localizedClips = new List<LanguageClips>();

	public void Play() {
		List<AudioClip> clips = defaultClips;
		foreach (LanguageClips languageClips in localizedClips) {
			if (languageClips.language == Application.systemLanguage && languageClips.clips.Count > 0) {
				clips = languageClips.clips;
			}
		}
		if (audioSource == null) {
			audioSource = GetComponent<AudioSource>();
		}
		if (audioSource != null && clips != null && clips.Count > 0) {
			audioSource.clip = clips[UnityEngine.Random.Range(0, clips.Count)];
			audioSource.Play();
		}
	}
}
