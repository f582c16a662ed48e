/*
 * Key pickup. On player contact it disables its box collider so it fires once, plays a sound, then
 * calls gotKey and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyScript : MonoBehaviour
{
	public AudioClip touchedSound;

	public GameMaster_02 GameMaster;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = false;
			StartCoroutine(touched());
		}
	}

	public virtual System.Collections.IEnumerator touched()
	{
		audio.clip = touchedSound;
		audio.Play();
		// The 0.5 s delay lets the touch sound start before the object is destroyed.
		yield return new WaitForSeconds(0.5f);
		GameMaster.gotKey();
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
