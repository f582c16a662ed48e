/*
 * Runs a first-person weapon: it turns on the gun named by a saved preference, reads CFInput each
 * frame to fire, reload, aim or punch, and keeps magazine and reserve counts shown on a text mesh.
 * Firing is gated by canShoot. FireBullet clears it, and the wait coroutine sets it again once the
 * gun's fire animation ends, so clip lengths set the rate of fire. Reloads are coroutines that
 * wait on animation lengths, with isReloading and isStillWaiting preventing overlap. The shotgun
 * loads one shell per pass, looping ReloadShotgun through callReloadAgain until the magazine is
 * full.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("ControlFreak-Demos-JS/GunJS")]
public class GunJS : MonoBehaviour
{
	public ParticleSystem shotParticles;

	public AudioClip[] shotSound;

	public AudioClip[] shotSilenced;

	public AudioClip emptySound;

	public AudioClip[] reloadSound;

	/// <summary>
	/// Trigger state set by SetTriggerState; while it is true, FixedUpdate calls FireBullet on
	/// every physics step.
	/// </summary>
	private bool isFiring;

	public float shotInterval = 0.175f;

	private float lastShotTime;

	public bool unlimitedAmmo;

	/// <summary>
	/// Reserve rounds outside the magazine; Ammo adds to it and reloads move rounds from it into
	/// bulletCount.
	/// </summary>
	public int bulletTotal;

	/// <summary>
	/// Rounds in the magazine; FireBullet takes one per shot unless unlimitedAmmo is set.
	/// </summary>
	public int bulletCount;

	public int bulletCapacity;

	public Transform projectileOrigin;

	public BulletJS bulletPrefab;

	public GameObject Weapon;

	public bool canShoot = true;

	public GameObject[] Weapons;

	public string currentWeapon;

	/// <summary>
	/// Index into shotSound, reloadSound, initialAnim and muzzleFlash; switching weapons here does
	/// not change it, so it keeps its inspector value.
	/// </summary>
	public int weaponIndex;

	public GameObject bullet;

	public TextMesh BulletsGUI;

	public GameObject noBullet;

	/// <summary>
	/// True while a reload animation runs; FireBullet clears it to cancel the reload, and the
	/// reload coroutine then skips moving ammo.
	/// </summary>
	public bool isReloading;

	/// <summary>
	/// True while a reload coroutine is waiting on its animation; it blocks a new reload from
	/// Update and from FireBullet's automatic reload.
	/// </summary>
	public bool isStillWaiting;

	public GameObject gunCamera;

	public GameObject[] reticles;

	public bool isAiming;

	public GameObject Player;

	public DemoFppCharaJS CharaJS;

	public string ShootAnim;

	public string ReloadAnim;

	public Transform[] Reticles;

	[NonSerialized]
	public static bool Hitted;

	public GameObject playAudioObject;

	public GameObject[] muzzleFlash;

	public GameObject[] silencerObject;

	public bool SilencerOn;

	public bool canBeIdle = true;

	public AudioClip[] shellsAudio;

	public GameObject pistol_up;

	public AudioClip[] initialAnim;

	/// <summary>
	/// Name of the gunCamera clip that Aim plays forward to aim and backward to stop aiming.
	/// </summary>
	public string aimingGunCamera_index;

	public AudioClip[] punch;

	public bool cannotChangeAnim;

	/// <summary>
	/// Keeps ShellsAudio from starting a second shell sound within its one-second window.
	/// </summary>
	public bool alreadyShelled;

	/// <summary>
	/// Set once reload_start has played, so later one-shell passes skip it; callReloadAgain and
	/// FireBullet clear it.
	/// </summary>
	public bool alreadyShotgunReload;

	public virtual System.Collections.IEnumerator Start()
	{
		// The player is taken as this transform's grandparent, so the component must sit two
		// levels below the object holding DemoFppCharaJS.
		Player = transform.parent.parent.gameObject;
		CharaJS = (DemoFppCharaJS)Player.GetComponent("DemoFppCharaJS");
		currentWeapon = PlayerPrefs.GetString("currentWeapon");
		if (currentWeapon == "1911") aimingGunCamera_index = "aimingGunCamera_01";
		if (currentWeapon == "m4a1") aimingGunCamera_index = "aimingGunCamera_02";
		if (currentWeapon == "m1897") aimingGunCamera_index = "aimingGunCamera_01";
		// Only the weapon whose name equals the saved preference stays active; if none matches,
		// Weapon keeps whatever it held before.
		for (int j = 0; j < Weapons.Length; j++)
		{
			if (Weapons[j].name != currentWeapon) Weapons[j].SetActive(false);
			else if (Weapons[j].name == currentWeapon)
			{
				Weapon = Weapons[j];
				Weapon.SetActive(true);
				checkBullets();
			}
		}
		AnimationCheck();
		StartCoroutine(AnimationCutscene());
		isFiring = false;
		canShoot = true;
		// After the half-second delay the ammo text appears, and the bare-hand weapon starts its
		// idle2 clip.
		yield return new WaitForSeconds(0.5f);
		BulletsGUI.gameObject.SetActive(true);
		if (Weapon.name == "hand") Weapon.animation.Play("idle2");
	}

	public virtual System.Collections.IEnumerator shotgunPickup()
	{
		currentWeapon = "m1897";
		// Clearing the silencer makes the shotgun use its normal shot sound.
		SilencerOn = false;
		if (currentWeapon == "m1897") aimingGunCamera_index = "aimingGunCamera_01";
		for (int j = 0; j < Weapons.Length; j++)
		{
			if (Weapons[j].name != currentWeapon) Weapons[j].SetActive(false);
			else if (Weapons[j].name == currentWeapon)
			{
				Weapon = Weapons[j];
				Weapon.SetActive(true);
				checkBullets();
			}
		}
		// Speed -1 with time at the clip's length plays hide backwards from its end, so the gun is
		// drawn rather than put away.
		Weapon.animation["hide"].speed = -1f;
		Weapon.animation["hide"].time = Weapon.animation["hide"].length;
		Weapon.animation.Play("hide");
		yield return new WaitForSeconds(Weapon.animation["pick_gun"].length);
		AnimationCheck();
		StartCoroutine(AnimationCutscene());
		cannotChangeAnim = false;
	}

	/// <summary>
	/// Only the 1911 and the shotgun have an intro: the 1911 plays check with its initialAnim sound
	/// after one second, and the shotgun plays check after half a second and then idle.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimationCutscene()
	{
		if (currentWeapon == "1911")
		{
			yield return new WaitForSeconds(1);
			Weapon.animation.Play("check");
			audio.clip = initialAnim[weaponIndex];
			audio.Play();
		}
		if (currentWeapon == "m1897")
		{
			yield return new WaitForSeconds(0.5f);
			Weapon.animation.Play("check");
			yield return new WaitForSeconds(Weapon.animation["check"].length);
			Weapon.animation.Play("idle");
			Weapon.animation.Play("idle");
		}
	}

	public virtual System.Collections.IEnumerator Reticle()
	{
		// While aiming it returns without clearing Hitted, so Update starts it again each frame
		// until aiming ends.
		if (isAiming) yield break;
		Hitted = false;
		Reticles[0].renderer.enabled = false;
		Reticles[1].renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		Reticles[1].renderer.enabled = false;
		Reticles[0].renderer.enabled = true;
	}

	public virtual System.Collections.IEnumerator died()
	{
		// Shooting stops for any weapon, but only the three named guns hide and then turn this
		// GameObject off.
		canShoot = false;
		if (Weapon.name == "1911" || Weapon.name == "m4a1" || Weapon.name == "m1897")
		{
			Weapon.animation.Play("hide");
			yield return new WaitForSeconds(Weapon.animation["hide"].length);
			gameObject.SetActive(false);
		}
	}

	public virtual void checkBullets()
	{
		// The 1911 only gets its capacity and keeps its inspector counts; the other two start
		// full, e.g. the shotgun with 6 loaded and 36 in reserve.
		if (Weapon.name == "1911") bulletCapacity = 8;
		if (Weapon.name == "m4a1")
		{
			bulletCapacity = 30;
			bulletTotal = 60;
			bulletCount = bulletCapacity;
		}
		if (Weapon.name == "m1897")
		{
			bulletCapacity = 6;
			bulletTotal = 36;
			bulletCount = bulletCapacity;
		}
	}

	public virtual void AnimationCheck()
	{
		// The clip names chosen here are the ones FireBullet, wait and the reload coroutines play.
		if (Weapon.name == "1911")
		{
			ShootAnim = "shoot";
			ReloadAnim = "reload";
		}
		if (Weapon.name == "m4a1")
		{
			ShootAnim = "shoot_last";
			ReloadAnim = "reload_empty";
		}
		if (Weapon.name == "m1897")
		{
			ShootAnim = "shoot";
			ReloadAnim = "reload_loop";
		}
	}

	public virtual void Ammo(int times)
	{
		// Adds whole magazines to the reserve: capacity 30, times 2 and a reserve of 60 give 120.
		bulletTotal = bulletCapacity * times + bulletTotal;
	}

	public virtual System.Collections.IEnumerator Silencer()
	{
		Debug.Log("chamou silencer");
		// Shooting is blocked for the one-second attach animation; for weapons other than the 1911
		// it is re-enabled at once and nothing changes.
		canShoot = false;
		if (currentWeapon == "1911")
		{
			silencerObject[0].SetActive(true);
			Weapon.animation.Play("silencer_get");
			yield return new WaitForSeconds(1);
			SilencerOn = true;
		}
		canShoot = true;
	}

	public virtual void SetTriggerState(bool fire)
	{
		// Only a change of state acts: a press fires once right away and FixedUpdate repeats while
		// held; a release just clears the state.
		if (fire != isFiring)
		{
			isFiring = fire;
			if (fire) FireBullet();
		}
	}

	public virtual void FixedUpdate()
	{
		if (isFiring) FireBullet();
	}

	public virtual void Update()
	{
		// Holding Fire calls FireBullet every frame; canShoot, cleared per shot and restored by
		// wait, limits this to one shot per fire animation.
		if (canShoot && CFInput.GetButton("Fire") && Weapon.name != "hand") FireBullet();
		// A manual reload needs at least a full magazine in reserve, so an m4a1 with 20 in reserve
		// cannot reload by button, while FireBullet's automatic reload on an empty magazine only
		// needs one round in reserve.
		if (CFInput.GetButtonDown("Reload") && !isReloading && bulletTotal >= bulletCapacity && !isStillWaiting && bulletCount < bulletCapacity && Weapon.name != "hand" && !cannotChangeAnim) StartCoroutine(Reload());
		if (CFInput.GetButtonDown("Aim") && !isReloading && Weapon.name != "hand") Aim();
		if (CFInput.GetButton("Fire") && canShoot && Weapon.name == "hand" && !cannotChangeAnim) StartCoroutine(Punch());
		if (CFInput.GetButtonUp("Fire")) StartCoroutine(ShellsAudio());
		BulletsGUI.text = bulletCount + "/" + bulletTotal;
		if (Hitted) StartCoroutine(Reticle());
		if (isAiming) Reticles[1].renderer.enabled = false;
		if (isAiming && animation.IsPlaying("idleState")) animation.CrossFade("idle_Action");
	}

	public virtual System.Collections.IEnumerator Punch()
	{
		canShoot = false;
		// The integer Range excludes its upper bound, so n is 0, 1 or 2, and the n > 1 case is 2.
		int n = UnityEngine.Random.Range(0, 3);
		string animName = null;
		if (n == 0)
		{
			audio.clip = punch[0];
			animName = "punch_right";
		}
		if (n == 1)
		{
			audio.clip = punch[1];
			animName = "punch_left";
		}
		if (n > 1)
		{
			audio.clip = punch[2];
			animName = "punch_duble";
		}
		audio.volume = 1f;
		audio.Play();
		Weapon.animation.CrossFade(animName);
		yield return new WaitForSeconds(Weapon.animation[animName].length);
		// canShoot stays false for the whole punch clip, so holding Fire chains punches one after
		// another.
		canShoot = true;
		Weapon.animation.CrossFade("idle2");
	}

	public virtual void Aim()
	{
		// Aiming halves walkSpeed from 6 to 3, hides reticles[0] and plays the camera clip
		// forward; leaving aim plays it backward from its end and restores both.
		if (!isAiming)
		{
			CancelInvoke("notShooting");
			canBeIdle = false;
			animation.CrossFade("idle_Action");
			gunCamera.animation[aimingGunCamera_index].speed = 1;
			gunCamera.animation.Play(aimingGunCamera_index);
			reticles[0].SetActive(false);
			isAiming = true;
			CharaJS.aimingGun = true;
			CharaJS.walkSpeed = 3;
		}
		else if (isAiming)
		{
			canBeIdle = true;
			animation.CrossFade("idleState");
			gunCamera.animation[aimingGunCamera_index].speed = -1;
			gunCamera.animation[aimingGunCamera_index].time = gunCamera.animation[aimingGunCamera_index].length;
			gunCamera.animation.Play(aimingGunCamera_index);
			reticles[0].SetActive(true);
			isAiming = false;
			CharaJS.walkSpeed = 6;
			CharaJS.aimingGun = false;
		}
	}

	public virtual System.Collections.IEnumerator Reload()
	{
		if (bulletCount >= bulletCapacity) yield break;
		if (Weapon.name == "hand") yield break;
		if (Weapon.name == "m1897")
		{
			StartCoroutine(ReloadShotgun());
			yield break;
		}
		Debug.Log("is reloading");
		// A reload first leaves aim mode.
		if (isAiming) Aim();
		if (bulletTotal <= 0)
		{
			if (noBullet) UnityEngine.Object.Instantiate(noBullet, gameObject.transform.position, gameObject.transform.rotation);
		}
		else if (!(bulletTotal <= 0))
		{
			audio.clip = reloadSound[weaponIndex];
			audio.PlayOneShot(reloadSound[weaponIndex]);
			isReloading = true;
			Weapon.animation.Play(ReloadAnim);
			isStillWaiting = true;
			yield return new WaitForSeconds(Weapon.animation[ReloadAnim].length);
			isStillWaiting = false;
			// If FireBullet cancelled the reload during the wait, isReloading is already false
			// here and the magazine is not refilled.
			if (!isReloading) yield break;
			isReloading = false;
			if (Weapon.name != "m1897")
			{
				// The reserve fills the magazine up. With 29 rounds left in the magazine and 60 in
				// reserve, the reserve drops to 59.
				if (bulletTotal >= bulletCapacity)
				{
					bulletTotal -= bulletCapacity - bulletCount;
					bulletCount = bulletCapacity;
				}
				else if (bulletTotal < bulletCapacity)
				{
					// A reserve smaller than the capacity all goes into the magazine: capacity 8,
					// 3 loaded and 4 in reserve give 7 and 0; with 6 loaded the count reaches 10,
					// so 2 return to the reserve and the magazine holds 8.
					bulletCount += bulletTotal;
					if (bulletCount > bulletCapacity)
					{
						bulletTotal = bulletCount - bulletCapacity;
						bulletCount = bulletCapacity;
					}
					else
					{
						bulletTotal = 0;
					}
				}
			}
			else if (bulletCount < bulletCapacity && bulletTotal > 0)
			{
				bulletCount++;
				bulletTotal--;
				StartCoroutine(callReloadAgain());
			}
		}
	}

	/// <summary>
	/// Each pass restarts the reload clip at 1.5 times speed, waits one second, loads one shell
	/// from the reserve, then hands over to callReloadAgain.
	/// </summary>
	public virtual System.Collections.IEnumerator ReloadShotgun()
	{
		if (!alreadyShotgunReload)
		{
			Weapon.animation.Play("reload_start");
			isStillWaiting = true;
			yield return new WaitForSeconds(Weapon.animation["reload_start"].length);
			isStillWaiting = false;
			alreadyShotgunReload = true;
		}
		Debug.Log("reload shotgun");
		if (isAiming) Aim();
		if (bulletTotal <= 0)
		{
			if (noBullet) UnityEngine.Object.Instantiate(noBullet, gameObject.transform.position, gameObject.transform.rotation);
		}
		else if (!(bulletTotal <= 0))
		{
			audio.clip = reloadSound[weaponIndex];
			audio.PlayOneShot(reloadSound[weaponIndex]);
			isReloading = true;
			Weapon.animation[ReloadAnim].speed = 1.5f;
			Weapon.animation[ReloadAnim].time = 0f;
			Weapon.animation.CrossFade(ReloadAnim);
			isStillWaiting = true;
			yield return new WaitForSeconds(1);
			isStillWaiting = false;
			if (!isReloading) yield break;
			isReloading = false;
			if (Weapon.name != "m1897")
			{
				if (bulletTotal >= bulletCapacity)
				{
					bulletCount = bulletCapacity;
					bulletTotal -= bulletCapacity;
				}
				else if (bulletTotal < bulletCapacity)
				{
					bulletCount += bulletTotal;
					if (bulletCount > bulletCapacity)
					{
						bulletTotal = bulletCount - bulletCapacity;
						bulletCount = bulletCapacity;
					}
					else
					{
						bulletTotal = 0;
					}
				}
			}
			else if (bulletCount < bulletCapacity && bulletTotal > 0)
			{
				bulletCount++;
				bulletTotal--;
				StartCoroutine(callReloadAgain());
			}
		}
	}

	public virtual System.Collections.IEnumerator callReloadAgain()
	{
		// A full tube ends the loop with reload_end; otherwise another pass starts, so 4 loaded
		// with 36 in reserve takes two passes and ends at 6 and 34.
		if (bulletCount >= bulletCapacity)
		{
			Weapon.animation.Play("reload_end");
			yield return new WaitForSeconds(Weapon.animation["reload_end"].length);
			alreadyShotgunReload = false;
			yield break;
		}
		reloadAgainShotgun();
	}

	public virtual void reloadAgainShotgun()
	{
		Debug.Log("reloadshotgun uma vez");
		StartCoroutine(ReloadShotgun());
	}

	private void FireBullet()
	{
		if (Weapon.name == "hand") return;
		if (Weapon.name == "m1897") alreadyShotgunReload = false;
		// Each shot restarts the idle timer: notShooting fires five seconds later and then cancels
		// its own repeat.
		CancelInvoke("notShooting");
		InvokeRepeating("notShooting", 5, 1);
		canBeIdle = false;
		animation.CrossFade("idle_Action");
		// The idle-action animation switches even when the shot itself is blocked by canShoot.
		if (!canShoot) return;
		// Firing with rounds left cancels a reload; the pistol and rifle also jump their reload
		// clip to its last frame.
		if (isReloading && bulletCount > 0)
		{
			isReloading = false;
			if (Weapon.name == "1911" || Weapon.name == "m4a1")
			{
				Weapon.animation[ReloadAnim].time = Weapon.animation[ReloadAnim].length;
				Weapon.animation.Play(ReloadAnim);
			}
		}
		// An empty magazine starts an automatic reload when the reserve has rounds, picking the
		// shell-by-shell path for the shotgun.
		if (bulletCount <= 0)
		{
			if (!isStillWaiting && bulletTotal > 0)
			{
				StartCoroutine(ShellsAudio());
				if (Weapon.name != "m1897") StartCoroutine(Reload());
				if (Weapon.name == "m1897") StartCoroutine(ReloadShotgun());
				Debug.Log("lets reload");
			}
		}
		else
		{
			if (bulletCount > 0)
			{
				if (!unlimitedAmmo)
				{
					bulletCount--;
					canShoot = false;
				}
				// canShoot is cleared even with unlimitedAmmo, so the wait coroutine still sets
				// the rate of fire.
				canShoot = false;
				if (currentWeapon == "m4a1") Weapon.transform.parent.animation.Play("m4a1_fire");
				if (currentWeapon == "1911")
				{
					pistol_up.animation.Play("fire_up");
					Weapon.transform.parent.animation.Play("fire_father");
				}
				if (currentWeapon == "m1897") Weapon.animation.Play(ShootAnim);
				if (!SilencerOn)
				{
					audio.clip = shotSound[weaponIndex];
					audio.PlayOneShot(shotSound[weaponIndex]);
				}
				if (SilencerOn)
				{
					if (currentWeapon == "1911") audio.clip = shotSilenced[0];
					// Only the 1911 takes the silencer, and the shotgun pickup takes it off, so
					// the silenced clip at index 0 is the 1911's.
					audio.PlayOneShot(shotSilenced[0]);
				}
				StartCoroutine(callMuzzle());
				// The projectile is spawned at projectileOrigin's position and rotation.
				UnityEngine.Object.Instantiate(bullet, projectileOrigin.position, projectileOrigin.rotation);
				if (audio != null && shotSound != null) audio.loop = false;
			}
			else if (audio && emptySound) audio.loop = false;
			StartCoroutine(wait());
		}
	}

	public virtual System.Collections.IEnumerator ShellsAudio()
	{
		// Nothing plays when the reserve is empty or a shell sound is already within its
		// one-second window.
		if (alreadyShelled || bulletTotal <= 0) yield break;
		alreadyShelled = true;
		yield return new WaitForSeconds(0.05f);
		// The shell sound plays through a spawned playAudio object rather than this object's
		// AudioSource.
		GameObject AudioPlayObject = (GameObject)UnityEngine.Object.Instantiate(playAudioObject, transform.position, transform.rotation);
		playAudio playAudio = (playAudio)AudioPlayObject.GetComponent("playAudio");
		playAudio.AudioClipToPlay = shellsAudio[0];
		StartCoroutine(playAudio.PlayAudio());
		yield return new WaitForSeconds(1);
		alreadyShelled = false;
	}

	public virtual System.Collections.IEnumerator wait()
	{
		// The rifle waits on its parent's fire clip, the pistol on its shoot clip, and the shotgun
		// on shoot plus the reject pump; other weapons can fire again at once.
		if (currentWeapon == "m4a1") yield return new WaitForSeconds(Weapon.transform.parent.animation["m4a1_fire"].length);
		if (currentWeapon == "1911") yield return new WaitForSeconds(Weapon.animation[ShootAnim].length);
		if (currentWeapon == "m1897")
		{
			yield return new WaitForSeconds(Weapon.animation[ShootAnim].length);
			Weapon.animation.Play("reject");
			yield return new WaitForSeconds(Weapon.animation["reject"].length);
		}
		canShoot = true;
	}

	public virtual void notShooting()
	{
		// The repeating invoke from FireBullet is cancelled on its first call, so idle mode comes
		// back once, five seconds after the last shot.
		CancelInvoke("notShooting");
		canBeIdle = true;
		if (animation.IsPlaying("idle_Action"))
		{
			Debug.Log("nao esta playing");
			animation.CrossFade("idleState");
		}
	}

	public virtual System.Collections.IEnumerator callMuzzle()
	{
		// The flash for the current weaponIndex shows for 0.05 seconds per shot.
		muzzleFlash[weaponIndex].SetActive(true);
		yield return new WaitForSeconds(0.05f);
		muzzleFlash[weaponIndex].SetActive(false);
	}

	public virtual void Main()
	{
	}
}
