using System;
using UnityEngine;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	[NonSerialized]
	public static int PlaySong;

	[NonSerialized]
	public static float vol = 1f;

	[NonSerialized]
	public static bool loopable;

	[NonSerialized]
	public static string Command;

	public AudioClip[] Songs;

	private int song;

	public virtual void Start()
	{
		song = PlaySong;
		Play(Songs[song]);
	}

	public virtual void Update()
	{
		if (PlaySong != song)
		{
			song = PlaySong;
			Play(Songs[song]);
		}
		// A command names the song to play, and is cleared once heard.
		if (Command != null)
		{
			foreach (AudioClip clip in Songs)
			{
				if (clip.name == Command) Play(clip);
			}
			Command = null;
		}
		// MusicVolume 1 is the menu's music off.
		audio.volume = PlayerPrefs.GetInt("MusicVolume") == 1 ? 0f : vol;
		audio.loop = loopable;
	}

	public virtual void Play(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}

	public virtual void Main()
	{
	}
}
