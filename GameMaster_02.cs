/*
 * Runs the scripted moments of one mission level. Start reads the saved scene number and plays the
 * intro only when it is 201; otherwise it switches its own object off. Each coroutine hides or
 * restores the player, first-person view, HUD and cutscene camera around timed voice lines from
 * Voices. All of them share the single attached AudioSource, overwriting its clip and volume at
 * each step. gotKey hands off to gotKeytwo for the delayed objective prompt, and nextMission fades
 * out, saves progress and loads the next level.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMaster_02 : MonoBehaviour
{
	public GameObject camera_Cutscene;

	public GameObject blackBars;

	public GameObject lorry_Cutscene;

	public GameObject lorry_02;

	public GameObject Player;

	public GameObject FPP;

	public GameObject upperBody;

	public int scene;

	public GameObject[] CutsceneToEnable;

	public fadeInOut fadeInOut;

	public GameObject objectsToActivate;

	public AudioClip[] Voices;

	public AudioClip TruckSound;

	public GameObject[] ObjectsToDisable;

	public GameObject camera_Cutscene2;

	public static int Kills;

	public static int HeadShots;

	public GameObject[] cars;

	public GameObject[] roadblocks;

	public GameObject[] enemies;

	public GameObject[] weapons;

	public AudioClip[] Songs;

	public GameObject[] M249;

	public GameObject father_GUI;

	public GameObject EnergyBar;

	public GameObject EnergyBarCutCam;

	public GameObject[] enemiesToDisable;

	public GameObject[] waves;

	public changeKinematic[] changeKinematic;

	public GameObject SpotlightCar;

	public AudioClip loop_calm_01;

	public aimControlFreak aimControlScript;

	public Alt_GunJS Alt_GunJS_Script;

	public GameObject followMeCamera;

	public GameObject handCinematic;

	public GameObject bridgeCollider;

	public GameObject truckBombs;

	public GameObject[] barrels;

	public GameObject mainCamera;

	public DemoFppCharaJS CharaJS;

	public GameObject[] helicopter;

	public heliScript heliScript;

	public fadeInOut fadeInCutsceneCam;

	public AudioClip[] carSounds;

	public TextMesh[] cameraText;

	public GameObject m4a1;

	public GameObject[] wornface;

	public GameObject guiCamera;

	public GameObject tankEvent;

	public GameObject newEnemies;

	public GameObject arrows;

	public virtual void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a save with no "Scene" entry takes
		// the deactivate branch below.
		scene = PlayerPrefs.GetInt("Scene");
		if (scene == 201)
		{
			StartCoroutine(Intro());
			return;
		}
		// For any scene other than 201, the whole object is switched off, so none of its sequences
		// run.
		gameObject.SetActive(false);
	}

	public virtual System.Collections.IEnumerator Intro()
	{
		MusicPlayer.Command = "secondMission";
		MusicPlayer.vol = 0.15f;
		MusicPlayer.loopable = true;
		// Voices is indexed up to 8 across this class, so it needs at least nine clips.
		CutsceneToEnable[0].SetActive(true);
		camera_Cutscene.SetActive(true);
		camera_Cutscene.animation.Play("firstScene");
		yield return new WaitForSeconds(0.5f);
		audio.clip = Voices[0];
		audio.Play();
		// This resumes 1.5 s before the animation ends. For a 10 s "firstScene" that is 0.5 + 8.5
		// = 9 s after the start, and the camera hands over at 9.5 s.
		yield return new WaitForSeconds(camera_Cutscene.animation["firstScene"].length - 1.5f);
		blackBars.animation.Play("openBlackBars_01");
		yield return new WaitForSeconds(0.5f);
		// The cutscene camera goes off only after the black bars have started opening, so the
		// switch to first person is covered.
		camera_Cutscene.SetActive(false);
		handCinematic.SetActive(false);
		Player.SetActive(true);
		FPP.SetActive(true);
	}

	public virtual System.Collections.IEnumerator findKeys()
	{
		arrows.SetActive(false);
		m4a1.animation.Play("hide");
		FPP.SetActive(false);
		EnergyBar.SetActive(false);
		guiCamera.SetActive(false);
		audio.clip = Voices[2];
		audio.volume = 0.4f;
		audio.Play();
		// Player input stays off from here until the end of the sequence, where it is restored
		// together with FPP, EnergyBar and guiCamera.
		CharaJS.enabled = false;
		yield return new WaitForSeconds(2.0f);
		// The player is hidden only after the 2 s voice line, which starts while the first-person
		// view is still up.
		Player.SetActive(false);
		camera_Cutscene.SetActive(true);
		camera_Cutscene.animation.Play("tankView");
		audio.volume = 1f;
		audio.clip = Voices[3];
		audio.Play();
		yield return new WaitForSeconds(3.0f);
		camera_Cutscene.animation.Play("findKeyTank");
		// This text is not cleared in this method.
		cameraText[0].text = "You need to find a key\nto open the tank!";
		yield return new WaitForSeconds(7.0f);
		wornface[0].SetActive(false);
		wornface[1].SetActive(true);
		EnergyBar.SetActive(true);
		guiCamera.SetActive(true);
		CharaJS.enabled = true;
		audio.volume = 0.4f;
		camera_Cutscene.SetActive(false);
		Player.SetActive(true);
		FPP.SetActive(true);
		audio.clip = Voices[1];
		audio.Play();
		m4a1.animation.Play("show");
		// The first enemy group appears only as control returns to the player.
		enemies[0].SetActive(true);
	}

	public virtual void gotKey()
	{
		audio.volume = 1f;
		audio.clip = Voices[4];
		audio.Play();
		newEnemies.SetActive(true);
		// gotKey is an ordinary method, so the timed part runs as a coroutine. Voices[4] plays for
		// 2 s at full volume before the quieter prompt.
		StartCoroutine(gotKeytwo());
	}

	public virtual System.Collections.IEnumerator gotKeytwo()
	{
		yield return new WaitForSeconds(2.0f);
		arrows.SetActive(true);
		tankEvent.SetActive(true);
		cameraText[1].text = "Go back to the battle tank!";
		audio.volume = 0.4f;
		audio.clip = Voices[5];
		audio.Play();
		yield return new WaitForSeconds(5.0f);
		// The prompt is cleared 5 s after it appears.
		cameraText[1].text = string.Empty;
	}

	public virtual System.Collections.IEnumerator nextMission()
	{
		Debug.Log("nextMission");
		FPP.SetActive(false);
		EnergyBar.SetActive(false);
		guiCamera.SetActive(false);
		CharaJS.enabled = false;
		audio.volume = 0.4f;
		audio.clip = Voices[6];
		audio.Play();
		yield return new WaitForSeconds(5.0f);
		m4a1.animation.Play("hide");
		audio.volume = 1f;
		audio.clip = Voices[7];
		audio.Play();
		yield return new WaitForSeconds(4.5f);
		audio.volume = 0.4f;
		audio.clip = Voices[8];
		audio.Play();
		// The component is enabled and its speed set before fadeOut is called.
		fadeInOut.enabled = true;
		fadeInOut.fadeSpeed = 0.3f;
		fadeInOut.fadeOut();
		yield return new WaitForSeconds(5.0f);
		// Progress is saved before the level load, 14.5 s after the sequence starts (5 + 4.5 + 5).
		PlayerPrefs.SetInt("Third", 1);
		PlayerPrefs.SetInt("Scene", 301);
		Application.LoadLevel("loadAsync");
	}

	public virtual void Main()
	{
	}
}
