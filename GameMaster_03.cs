/*
 * Runs the opening and the closing sequence of a tank level. Start hides the HUD and first-person
 * view, keeps the gun and main cameras on, and plays the first voice line after 2 s. After another
 * 1 s it restores the HUD and starts looping song 2 through a MusicPlayer instance. startCutscene
 * plays three cutscene camera animations with timed voice lines, fades out and plays a final
 * sound. It then sets Scene to 1 and loads the loading scene, about 22 s in all.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMaster_03 : MonoBehaviour
{
	public MusicPlayer MusicPlayer;

	public GameObject Tank;

	public GameObject guiCamera;

	public GameObject gunCamera;

	public GameObject mainCamera;

	public GameObject cutsceneCam;

	public GameObject FPP;

	public GameObject lifeBar;

	public AudioClip[] Voices;

	public GameObject playerTankCut;

	public GameObject enemiesComing;

	public GameObject matesAndEnemies;

	public GameObject playerTank;

	public GameObject mateone;

	public fadeInOut fadeInOut;

	public AudioClip finalSound;

	public GameObject arrows;

	public GameObject finalEnemies;

	public virtual System.Collections.IEnumerator Start()
	{
		guiCamera.SetActive(false);
		gunCamera.SetActive(false);
		mainCamera.SetActive(false);
		FPP.SetActive(false);
		lifeBar.SetActive(false);
		// The gun and main cameras end this frame active. guiCamera, FPP and lifeBar stay off
		// until the second wait.
		gunCamera.SetActive(true);
		mainCamera.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		audio.clip = Voices[0];
		audio.volume = 0.9f;
		audio.Play();
		if (!MusicPlayer)
		{
			// If no MusicPlayer is assigned, one is looked up by type name on the first child, so
			// the object needs at least one child.
			MusicPlayer = (MusicPlayer)transform.GetChild(0).GetComponent("MusicPlayer");
		}
		yield return new WaitForSeconds(1.0f);
		guiCamera.SetActive(true);
		FPP.SetActive(true);
		lifeBar.SetActive(true);
		MusicPlayer.loopable = true;
		MusicPlayer.vol = 0.2f;
		MusicPlayer.PlaySong = 2;
	}

	public virtual System.Collections.IEnumerator startCutscene()
	{
		guiCamera.SetActive(false);
		gunCamera.SetActive(false);
		mainCamera.SetActive(false);
		FPP.SetActive(false);
		lifeBar.SetActive(false);
		cutsceneCam.SetActive(true);
		playerTank.SetActive(false);
		enemiesComing.SetActive(true);
		cutsceneCam.animation.Play("finalScene_01");
		yield return new WaitForSeconds(2.95f);
		arrows.SetActive(false);
		playerTankCut.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		// enemiesComing is hidden 0.05 s after playerTankCut appears, 3 s into the cutscene.
		enemiesComing.SetActive(false);
		cutsceneCam.SetActive(true);
		cutsceneCam.animation.Play("finalScene_02");
		yield return new WaitForSeconds(3.0f);
		mateone.SetActive(false);
		matesAndEnemies.SetActive(true);
		cutsceneCam.SetActive(true);
		cutsceneCam.animation.Play("finalScene_03");
		yield return new WaitForSeconds(0.5f);
		audio.clip = Voices[3];
		audio.volume = 0.9f;
		audio.Play();
		yield return new WaitForSeconds(2.5f);
		audio.clip = Voices[1];
		audio.volume = 0.7f;
		audio.Play();
		yield return new WaitForSeconds(1.5f);
		audio.clip = Voices[2];
		audio.volume = 0.6f;
		audio.Play();
		yield return new WaitForSeconds(2.5f);
		fadeInOut.enabled = true;
		// Fade speed is 2 here, against 0.3 in GameMaster_02.
		fadeInOut.fadeSpeed = 2;
		fadeInOut.fadeOut();
		yield return new WaitForSeconds(1.0f);
		audio.clip = finalSound;
		audio.volume = 0.7f;
		audio.Play();
		yield return new WaitForSeconds(8.0f);
		// Scene is set to 1 before the loading scene is loaded.
		PlayerPrefs.SetInt("Scene", 1);
		Application.LoadLevel("loadAsync");
	}

	public virtual void Main()
	{
	}
}
