/*
 * Waits 3 s, then starts looping song 1 at volume 0.3 through MusicPlayer's static fields and
 * activates the player and first-person view.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMaster_04 : MonoBehaviour
{
	public GameObject Player;

	public GameObject FPP;

	public GameObject guiCamera;

	public GameObject mainCamera;

	public GameObject gunCamera;

	public GameObject circleBar;

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(3.0f);
		MusicPlayer.PlaySong = 1;
		MusicPlayer.vol = 0.3f;
		MusicPlayer.loopable = true;
		Player.SetActive(true);
		FPP.SetActive(true);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
