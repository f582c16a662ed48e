using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class playAudio : MonoBehaviour
{
	public AudioClip AudioClipToPlay;

	/// <summary>
	/// A one-shot sound object: it plays its clip and is destroyed when the clip ends.
	/// </summary>
	public virtual IEnumerator PlayAudio()
	{
		audio.clip = AudioClipToPlay;
		audio.Play();
		yield return new WaitForSeconds(AudioClipToPlay.length);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
