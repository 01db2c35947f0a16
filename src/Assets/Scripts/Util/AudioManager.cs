/*
 * Runs all game audio through one lazily created singleton that survives scene loads and owns
 * every AudioSource on its GameObject. Short effects use a pool of sources that is searched for an
 * idle one and grows when all are busy. Background music has one dedicated source. Other music
 * gets a new source per call, keyed by a fresh GUID that is returned to the caller and stored with
 * the clip's path or name. Update releases tracked sources that have stopped playing, so a
 * finished non-looping track's GUID stops being valid by itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager m_instance;

	private AudioSource m_bgMusicSource;
	private List<AudioSource> m_effectSources = new List<AudioSource> ();
	/// <summary>
	/// Maps each GUID to its source; m_musicPaths maps the same GUIDs to the path or clip name, so
	/// StopMusicByPath can find them.
	/// </summary>
	private Dictionary<string, AudioSource> m_musicSources = new Dictionary<string, AudioSource> ();
	private Dictionary<string, string> m_musicPaths = new Dictionary<string, string> ();

	public static AudioManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject ("AudioManager");
				// The object is kept across scene loads, so running music and the pooled sources
				// persist.
				DontDestroyOnLoad (go);
				m_instance = go.AddComponent<AudioManager> ();
			}
			return m_instance;
		}
	}

	void Update()
	{
		List<string> finished = null;
		// Keys are collected first because StopMusicByGUID removes entries, which would break
		// enumeration of the dictionary. A paused source also reports not playing and would be
		// released here.
		foreach (var pair in m_musicSources)
		{
			if (!pair.Value.isPlaying)
			{
				if (finished == null) finished = new List<string> ();
				finished.Add (pair.Key);
			}
		}
		if (finished != null)
		{
			foreach (string guid in finished)
				StopMusicByGUID (guid);
		}
	}

	public void PlaySoundEffect(string path, float volume = 1, float delay = 0)
	{
		if (string.IsNullOrEmpty (path))
			return;

		PlaySoundEffect (Resources.Load<AudioClip> (path), volume, delay);
	}

	public void PlaySoundEffect(AudioClip clip, float volume = 1, float delay = 0)
	{
		if (clip == null)
			return;

		// A delayed effect runs as a coroutine; StopAll cancels any that are still waiting.
		if (delay > 0)
			StartCoroutine (playSoundEffectDelay (clip, volume, delay));
		else
			playSoundEffect (clip, volume);
	}

	IEnumerator playSoundEffectDelay(AudioClip clip, float volume, float delay)
	{
		yield return new WaitForSeconds (delay);
		playSoundEffect (clip, volume);
	}

	void playSoundEffect(AudioClip clip, float volume)
	{
		AudioSource source = null;
		// The pool grows to the largest number of effects playing at once. For example, three
		// overlapping effects create three sources, and later effects reuse whichever is idle.
		foreach (AudioSource effectSource in m_effectSources)
		{
			if (!effectSource.isPlaying)
			{
				source = effectSource;
				break;
			}
		}
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource> ();
			m_effectSources.Add (source);
		}
		source.clip = clip;
		source.volume = volume;
		source.loop = false;
		source.Play ();
	}

	public void PlayBgMusic(AudioClip clip, bool loop = true)
	{
		if (clip == null)
			return;

		if (m_bgMusicSource == null)
			m_bgMusicSource = gameObject.AddComponent<AudioSource> ();

		// The same clip name already playing only updates the loop flag, so returning to a page
		// that uses the same track does not restart it.
		if (m_bgMusicSource.isPlaying && m_bgMusicSource.clip != null && m_bgMusicSource.clip.name == clip.name)
		{
			m_bgMusicSource.loop = loop;
			return;
		}
		m_bgMusicSource.Stop ();
		m_bgMusicSource.clip = clip;
		// Volume is reset to 1 on every new track.
		m_bgMusicSource.volume = 1;
		m_bgMusicSource.loop = loop;
		m_bgMusicSource.Play ();
	}

	public string PlayMusic(string path, float volume = 1, bool loop = false, bool replaceSame = false)
	{
		if (string.IsNullOrEmpty (path))
			return null;

		// With replaceSame, every tracked track loaded from this path is stopped first, so only
		// the new one plays.
		if (replaceSame)
			StopMusicByPath (path);

		// A path that fails to load gives a null clip, so null is returned and nothing plays.
		return playMusic (Resources.Load<AudioClip> (path), path, volume, loop);
	}

	public string PlayMusic(AudioClip clip, float volume = 1, bool loop = false)
	{
		if (clip == null)
			return null;

		// The clip's name stands in as the path key, so StopMusicByPath with that name stops these
		// tracks.
		return playMusic (clip, clip.name, volume, loop);
	}

	string playMusic(AudioClip clip, string path, float volume, bool loop)
	{
		if (clip == null)
			return null;

		string guid = Guid.NewGuid ().ToString ();
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play ();
		// A new GUID per call means Add never hits an existing key.
		m_musicSources.Add (guid, source);
		m_musicPaths.Add (guid, path);
		return guid;
	}

	public void StopMusicByGUID(string guid)
	{
		AudioSource source;
		// A null, unknown or already released GUID is a no-op, so calling this again after Update
		// has released a track does nothing.
		if (string.IsNullOrEmpty (guid) || !m_musicSources.TryGetValue (guid, out source))
			return;

		m_musicSources.Remove (guid);
		m_musicPaths.Remove (guid);
		if (source != null)
		{
			source.Stop ();
			// Destroying the component frees the source; effect and background sources are never
			// destroyed this way.
			Destroy (source);
		}
	}

	public void StopMusicByPath(string path)
	{
		// GUIDs are gathered before stopping because StopMusicByGUID changes m_musicPaths.
		List<string> guids = new List<string> ();
		foreach (var pair in m_musicPaths)
		{
			if (pair.Value == path) guids.Add (pair.Key);
		}
		foreach (string guid in guids)
			StopMusicByGUID (guid);
	}

	public void StopAll(bool stopBgMusic)
	{
		// Pending delayed effects are cancelled along with every other coroutine on this
		// component.
		StopAllCoroutines ();
		// Effect sources are only stopped and stay in the pool for reuse.
		foreach (AudioSource source in m_effectSources)
			source.Stop ();

		foreach (string guid in new List<string> (m_musicSources.Keys))
			StopMusicByGUID (guid);

		// Background music stops only when asked; its source is kept for the next PlayBgMusic
		// call.
		if (stopBgMusic && m_bgMusicSource != null)
			m_bgMusicSource.Stop ();
	}
}
