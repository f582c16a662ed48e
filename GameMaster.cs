/*
 * Runs the first mission's scripted sequence as a chain of Unity coroutines. They switch scene
 * objects on and off, play named animation clips and audio, and wait fixed or clip-length delays
 * between steps. Start reads the saved "Scene" value and plays Intro only for 101; for any other
 * value the object disables itself. During the fight on foot, Update counts destroyed driveKills
 * targets, and once all are gone it starts letsDrive, which runs the drive cutscene and then the
 * helicopter attack. endFirstMission saves the next scene's keys and loads the loading level.
 * Every step relies on the inspector arrays holding enough entries for the indexes used.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameMaster : MonoBehaviour
{
    public GameObject camera_Cutscene;

    public GameObject lorry_Cutscene;

    public GameObject lorry_02;

    public GameObject Player;

    public GameObject FPP;

    public GameObject upperBody;

    public int scene;

    public fadeInOut fadeInOut;

    public GameObject objectsToActivate;

    public AudioClip[] Voices;

    public AudioClip TruckSound;

    public GameObject[] ObjectsToDisable;

    public GameObject camera_Cutscene2;

    public GameObject[] weapons;

    public AudioClip loop_calm_01;

    public GameObject blackBars;

    /// <summary>
    /// Static, so it is shared by every instance and kept across level loads; only the static
    /// constructor sets it, so it starts at 0 once per run rather than once per scene.
    /// </summary>
    [NonSerialized]
    public static int Kills;

    [NonSerialized]
    public static int HeadShots;

    public GameObject[] cars;

    public GameObject[] roadblocks;

    public GameObject[] enemies;

    public AudioClip[] Songs;

    public GameObject[] M249;

    public GameObject father_GUI;

    public GameObject EnergyBarHotness;

    public GameObject EnergyBarCutCam;

    public GameObject[] enemiesToDisable;

    public GameObject[] waves;

    public changeKinematic[] changeKinematic;

    public GameObject SpotlightCar;

    public aimControlFreak aimControlScript;

    public Alt_GunJS Alt_GunJS_Script;

    public GameObject followMeCamera;

    public GameObject handCinematic;

    public GameObject bridgeCollider;

    public GameObject truckBombs;

    public GameObject[] barrels;

    public Camera[] mainCameras;

    public DemoFppCharaJS CharaJS;

    public GameObject[] helicopter;

    public heliScript heliScript;

    public fadeInOut fadeInCutsceneCam;

    public AudioClip[] carSounds;

    /// <summary>
    /// These targets must all be destroyed before the drive starts; Update turns each destroyed
    /// slot into a placeholder so that slot is counted once.
    /// </summary>
    public GameObject[] driveKills;

    /// <summary>
    /// Gates the counting in Update and is cleared by letsDrive, so the drive sequence starts only
    /// once.
    /// </summary>
    public bool canDrive;

    /// <summary>
    /// Counts the driveKills slots found destroyed so far; Update starts letsDrive when it reaches
    /// the array length.
    /// </summary>
    public int driveKillsCount;

    public GameObject[] genericGO;

    public GameObject blackBars2;

    public GameObject bricks;

    public main_Player main_Player;

    public inGameMenu inGameMenu;

    public GameObject playAudioBrick;

    public GameMaster()
    {
        // Default for a new component; when the object is loaded, Unity's serialized inspector
        // value for this public field replaces it.
        this.canDrive = true;
    }

    static GameMaster()
    {
        GameMaster.Kills = 0;
        GameMaster.HeadShots = 0;
    }

    public virtual void Start()
    {
        // GetInt returns 0 when the key was never saved, so a run without the key skips the intro
        // and deactivates this object.
        this.scene = PlayerPrefs.GetInt("Scene");
        if (this.scene == 101)
        {
            this.StartCoroutine_Auto(this.Intro());
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        // Runs even after the SetActive(false) above, so the reference is cached in both branches;
        // letsDrive and endFirstMission disable aiming through this field.
        this.aimControlScript = (aimControlFreak)this.camera_Cutscene2.GetComponent(typeof(aimControlFreak));
    }

    public virtual IEnumerator Intro()
    {
        this.camera_Cutscene.SetActive(false);
        MusicPlayer.PlaySong = 1;
        MusicPlayer.vol = 0.1f;
        MusicPlayer.loopable = true;
        this.camera_Cutscene.SetActive(true);
        this.fadeInOut.GetComponent("fadeInOut");
        // Alpha is set to 1 before fadeIn so the fade starts from its full value.
        this.fadeInOut.alpha = 1;
        this.fadeInOut.fadeIn();
        this.camera_Cutscene.animation.Play("intro_camera_000");
        this.lorry_Cutscene.animation.Play("intro_lorry_000");
        // The delays add up along the coroutine: truck sound at 0.5 s, second shot at 4 s, third
        // at 7 s, voices at 7.2 s and 8.6 s, last shot at 9.85 s, fade-out at 11.85 s and the
        // switch to gameplay at 14.85 s.
        yield return new WaitForSeconds(0.5f);
        this.camera_Cutscene.audio.clip = this.TruckSound;
        this.camera_Cutscene.audio.Play();
        yield return new WaitForSeconds(3.5f);
        this.camera_Cutscene.animation.Play("intro_camera_001");
        this.lorry_Cutscene.animation.Play("intro_lorry_001");
        yield return new WaitForSeconds(3f);
        this.camera_Cutscene.animation.Play("intro_camera_002");
        this.lorry_Cutscene.animation.Play("intro_lorry_002");
        yield return new WaitForSeconds(0.2f);
        this.audio.clip = this.Voices[0];
        this.audio.volume = 1f;
        this.audio.Play();
        yield return new WaitForSeconds(1.4f);
        this.audio.clip = this.Voices[1];
        this.audio.Play();
        yield return new WaitForSeconds(1.25f);
        this.camera_Cutscene.animation.Play("intro_camera_003");
        yield return new WaitForSeconds(2f);
        this.fadeInOut.fadeSpeed = 0.3f;
        this.fadeInOut.fadeOut();
        yield return new WaitForSeconds(3f);
        // The swap from cutscene objects to gameplay objects waits 3 s, so it comes after the
        // slower fade-out started above has run.
        this.lorry_02.SetActive(true);
        this.lorry_Cutscene.SetActive(false);
        this.Player.SetActive(true);
        this.camera_Cutscene.SetActive(false);
        this.objectsToActivate.SetActive(true);
        this.ObjectsToDisable[0].SetActive(false);
        this.mainCameras[0].enabled = true;
        // The gameplay camera has its own fadeInOut, set slower here to fade the first-person view
        // in; mainCameras needs at least three entries.
        fadeInOut cameraFade = (fadeInOut)this.mainCameras[0].GetComponent("fadeInOut");
        cameraFade.fadeSpeed = 0.1f;
        cameraFade.fadeIn();
        this.mainCameras[1].enabled = true;
        this.mainCameras[2].enabled = true;
        this.FPP.SetActive(true);
    }

    /// <summary>
    /// Plays only the first part of the car-approach shot and brings in cars[2], with the same 0.5
    /// s lead-in as finishFirst's camera shot.
    /// </summary>
    public virtual IEnumerator Test()
    {
        yield return new WaitForSeconds(0.5f);
        this.camera_Cutscene2.SetActive(true);
        this.camera_Cutscene2.animation.Play("before_enteringCar");
        yield return new WaitForSeconds(1f);
        this.cars[2].SetActive(true);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Hides the player on foot and plays enteringCar on the second cutscene camera, without the
    /// timing or hand-back of control that finishFirst does.
    /// </summary>
    public virtual void EnterCar()
    {
        this.Player.SetActive(false);
        this.camera_Cutscene2.SetActive(true);
        this.camera_Cutscene2.animation.Play("enteringCar");
    }

    public virtual void Update()
    {
        if (this.canDrive)
        {
            int i = 0;
            int length = this.driveKills.Length;
            while (i < length)
            {
                // A destroyed target compares equal to null, and replacing it with a new empty
                // GameObject stops the same slot from being counted again. Example: with 3 targets
                // destroyed on separate frames, the count goes 1, 2, 3, and the drive starts on
                // the third.
                if (this.driveKills[i] == null)
                {
                    this.driveKillsCount++;
                    this.driveKills[i] = new GameObject("Generic object");
                }
                i++;
            }
            if (this.driveKillsCount >= this.driveKills.Length && this.canDrive)
            {
                // letsDrive clears canDrive before its first yield, and StartCoroutine runs up to
                // that yield at once, so later frames cannot start it again.
                this.StartCoroutine_Auto(this.letsDrive());
            }
        }
        Debug.Log(this.driveKillsCount + " | " + this.driveKills.Length);
    }

    /// <summary>
    /// Ends the part on foot. It fades out, hides the weapon and sets the shared cannotWalk flag,
    /// then swaps roadblocks and the player for the car cutscene while the screen is dark. After
    /// the enteringCar clip ends, it gives aiming, movement and the gun on camera_Cutscene2 back to
    /// the player and releases waves 0, 1 and 4 ten seconds apart.
    /// </summary>
    public virtual IEnumerator finishFirst()
    {
        this.fadeInOut.fadeSpeed = 0.1f;
        this.fadeInOut.fadeOut();
        this.weapons[0].animation.Play("hide");
        DemoFppCharaJS.cannotWalk = true;
        ((aimControlFreak)this.camera_Cutscene2.GetComponent(typeof(aimControlFreak))).enabled = false;
        // The 1 s wait lets the fade-out run before objects are swapped.
        yield return new WaitForSeconds(1f);
        this.roadblocks[0].SetActive(false);
        this.roadblocks[1].SetActive(false);
        this.roadblocks[2].SetActive(true);
        this.FPP.SetActive(false);
        this.upperBody.SetActive(false);
        this.Player.SetActive(false);
        this.blackBars.SetActive(true);
        this.camera_Cutscene2.SetActive(true);
        this.enemies[2].SetActive(true);
        this.camera_Cutscene2.animation.Play("before_enteringCar");
        yield return new WaitForSeconds(0.25f);
        // enemiesToDisable needs at least four entries, and roadblocks, cars and enemies need
        // three each.
        this.enemiesToDisable[0].SetActive(false);
        this.enemiesToDisable[1].SetActive(false);
        this.enemiesToDisable[2].SetActive(false);
        this.enemiesToDisable[3].SetActive(false);
        this.Action_1();
        this.cars[2].SetActive(true);
        this.cars[2].animation.Play("m1114_02");
        yield return new WaitForSeconds(0.5f);
        this.cars[1].SetActive(true);
        this.cars[1].animation.Play("m1114_01");
        yield return new WaitForSeconds(1.5f);
        this.enemies[0].SetActive(true);
        this.enemies[1].SetActive(true);
        // These two waits add up to 2.5 s before the second camera shot.
        yield return new WaitForSeconds(2.4f);
        yield return new WaitForSeconds(0.1f);
        this.camera_Cutscene2.animation.Play("before_enteringCar_02");
        this.cars[2].SetActive(false);
        this.cars[1].SetActive(false);
        this.enemies[0].SetActive(false);
        this.enemies[2].SetActive(false);
        yield return new WaitForSeconds(2.5f);
        this.enemies[1].SetActive(false);
        this.camera_Cutscene2.animation.Play("enteringCar");
        // Waiting for the clip's own length keeps the hand-back of control in step with the
        // animation if the clip is retimed.
        yield return new WaitForSeconds(this.camera_Cutscene2.animation["enteringCar"].length);
        this.blackBars.animation.Play("blackBars_scaleUp_01");
        this.inGameMenu.enabled = true;
        this.father_GUI.SetActive(true);
        this.M249[0].SetActive(false);
        this.M249[1].SetActive(true);
        this.M249[1].transform.parent.gameObject.animation.Play("ToonMachine_up");
        ((aimControlFreak)this.camera_Cutscene2.GetComponent(typeof(aimControlFreak))).enabled = true;
        ((CharacterController)this.camera_Cutscene2.GetComponent(typeof(CharacterController))).enabled = true;
        this.FPP.SetActive(true);
        ((Alt_GunJS)this.camera_Cutscene2.GetComponent(typeof(Alt_GunJS))).enabled = true;
        yield return new WaitForSeconds(0.5f);
        this.EnergyBarCutCam.SetActive(true);
        yield return new WaitForSeconds(5f);
        this.blackBars.SetActive(false);
        // waves needs at least five entries because index 4 is used; firstWave is called right
        // after waves[0] is switched on.
        this.waves[0].SetActive(true);
        this.changeKinematic[0].firstWave();
        yield return new WaitForSeconds(10f);
        this.waves[1].SetActive(true);
        yield return new WaitForSeconds(10f);
        this.waves[4].SetActive(true);
    }

    /// <summary>
    /// Stops the first waves, takes control away and plays letsDrive, then runs the drive with the
    /// follow camera and car animation. It returns to the car camera for wave 2, gives control back
    /// for waves 3, and finally brings in the helicopter and starts its firing.
    /// </summary>
    public virtual IEnumerator letsDrive()
    {
        this.canDrive = false;
        yield return new WaitForSeconds(0.5f);
        this.waves[0].SetActive(false);
        this.waves[1].SetActive(false);
        this.M249[1].transform.parent.gameObject.animation.CrossFade("TooMachine_down");
        this.camera_Cutscene2.audio.Stop();
        yield return new WaitForSeconds(0.5f);
        this.EnergyBarCutCam.SetActive(false);
        this.father_GUI.SetActive(false);
        this.aimControlScript.enabled = false;
        ((CharacterController)this.camera_Cutscene2.GetComponent(typeof(CharacterController))).enabled = false;
        this.FPP.SetActive(false);
        this.M249[1].SetActive(false);
        this.camera_Cutscene2.animation.Play("letsDrive");
        this.inGameMenu.enabled = false;
        yield return new WaitForSeconds(this.camera_Cutscene2.animation["letsDrive"].length);
        this.main_Player.PlayerLife = 100;
        this.handCinematic.SetActive(true);
        this.audio.clip = this.carSounds[0];
        this.audio.volume = 0.6f;
        this.audio.loop = false;
        this.audio.Play();
        yield return new WaitForSeconds(0.5f);
        this.SpotlightCar.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        this.camera_Cutscene2.SetActive(false);
        this.followMeCamera.SetActive(true);
        this.followMeCamera.animation.Play("inside_m1114_running");
        this.cars[0].animation.Play("m1114_runForest");
        this.playAudioBrick.SetActive(true);
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1.5f);
        this.bridgeCollider.SetActive(false);
        this.truckBombs.SetActive(true);
        yield return new WaitForSeconds(this.followMeCamera.animation["inside_m1114_running"].length - 4);
        this.audio.clip = this.Voices[2];
        this.audio.volume = 0.6f;
        this.audio.Play();
        yield return new WaitForSeconds(0.5f);
        this.blackBars2.SetActive(true);
        this.camera_Cutscene2.SetActive(true);
        this.camera_Cutscene2.audio.Stop();
        this.followMeCamera.SetActive(false);
        this.camera_Cutscene2.animation.Play("tramble_01");
        this.bricks.SetActive(false);
        yield return new WaitForSeconds(3.5f);
        this.waves[2].SetActive(true);
        yield return new WaitForSeconds(1f);
        this.camera_Cutscene2.animation.Play("watchingFromAbove");
        // Only half of watchingFromAbove plays before the cut to again_InTheCar; a 6 s clip gives
        // a 3 s wait.
        yield return new WaitForSeconds(this.camera_Cutscene2.animation["watchingFromAbove"].length / 2);
        this.camera_Cutscene2.animation.Play("again_InTheCar");
        // The same hand-back as at the end of finishFirst, plus barrels[0].
        this.blackBars2.SetActive(false);
        this.father_GUI.SetActive(true);
        this.M249[0].SetActive(false);
        this.M249[1].SetActive(true);
        this.inGameMenu.enabled = true;
        this.M249[1].transform.parent.gameObject.animation.Play("ToonMachine_up");
        ((aimControlFreak)this.camera_Cutscene2.GetComponent(typeof(aimControlFreak))).enabled = true;
        ((CharacterController)this.camera_Cutscene2.GetComponent(typeof(CharacterController))).enabled = true;
        this.FPP.SetActive(true);
        ((Alt_GunJS)this.camera_Cutscene2.GetComponent(typeof(Alt_GunJS))).enabled = true;
        this.barrels[0].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        this.EnergyBarCutCam.SetActive(true);
        yield return new WaitForSeconds(5f);
        this.waves[3].SetActive(true);
        yield return new WaitForSeconds(5f);
        this.helicopter[0].SetActive(true);
        yield return new WaitForSeconds(2f);
        this.helicopter[0].animation.Play("helicopter_appears");
        yield return new WaitForSeconds(this.helicopter[0].animation["helicopter_appears"].length);
        this.helicopter[0].animation.CrossFade("place_01");
        this.audio.clip = this.Voices[3];
        this.audio.Play();
        yield return new WaitForSeconds(this.helicopter[0].animation["place_01"].length);
        this.helicopter[0].animation.Play("place_01_01");
        // heliScript is looked up only now, and FireNow is started on this component, so that
        // coroutine stops if this object is deactivated.
        this.heliScript = (heliScript)this.helicopter[0].GetComponent("heliScript");
        this.StartCoroutine_Auto(this.heliScript.FireNow());
    }

    /// <summary>
    /// Passes the firstWaves command to the music player through its static field; finishFirst
    /// calls this as the vehicles arrive.
    /// </summary>
    public virtual void Action_1()
    {
        MusicPlayer.Command = "firstWaves";
    }

    public virtual void Tramble()
    {
        this.camera_Cutscene2.animation.Play("seeingExplosionBarrell");
    }

    /// <summary>
    /// Takes control away, waits 1.5 s, then fades the cutscene camera out and allows 8 s before
    /// saving progress and loading the next level.
    /// </summary>
    public virtual IEnumerator endFirstMission()
    {
        this.EnergyBarCutCam.SetActive(false);
        this.father_GUI.SetActive(false);
        this.aimControlScript.enabled = false;
        ((CharacterController)this.camera_Cutscene2.GetComponent(typeof(CharacterController))).enabled = false;
        this.FPP.SetActive(false);
        this.camera_Cutscene2.audio.Stop();
        yield return new WaitForSeconds(1.5f);
        this.fadeInCutsceneCam.fadeOut();
        yield return new WaitForSeconds(8f);
        PlayerPrefs.SetInt("Second", 1);
        // With Scene saved as 201, Start in any later GameMaster takes the else branch and
        // deactivates that object, since only 101 plays the intro.
        PlayerPrefs.SetInt("Scene", 201);
        Application.LoadLevel("loadAsync");
    }

    public virtual void Main()
    {
    }
}
