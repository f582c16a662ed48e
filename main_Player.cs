/*
 * Keeps the player's life and reacts to trigger contacts: weapon, ammo, aid and silencer pickups,
 * enemy bullets and explosions. Start reads the saved weapon name, maps it to GunJS.weaponIndex,
 * deactivates the other weapon objects and schedules RegenerateLife every second. Update pushes
 * life to the energy bar, plays a headshot effect when the static HeadShot flag is raised, and
 * starts Die once when life reaches zero or below. Die disables control, plays the death camera
 * clip and a fade, then loads the loadAsync scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class main_Player : MonoBehaviour
{
	public float PlayerLife = 100F;
	public float PlayerLifeMax = 100F;

	public GameObject[] Weapons;

	/// <summary>
	/// Static, so it is shared by all instances. Start sets it from PlayerPrefs and shotgunPickup
	/// overwrites it.
	/// </summary>
	[NonSerialized]
	public static string currentWeapon;

	public GunJS GunJS;
	public DemoFppCharaJS DemoFppCharaJS;
	public EnergyBar EnergyBar;

	public bool isRegenerating = false;
	public AudioClip ammoSound;
	public AudioClip healthSound;

	public GameObject headShot;

	/// <summary>
	/// Static. Update consumes it only while canHeadShot is true, so a flag raised during the 1 s
	/// cooldown waits until the cooldown ends.
	/// </summary>
	[NonSerialized]
	public static bool HeadShot = false;

	public bool canHeadShot = true;
	public AudioClip impactHeadshot;

	public bool dead = false;
	public GameObject mainCamera;
	public GameObject FPP;

	public GameObject guiCamera;
	public AudioClip deathSound;

	public fadeInOut fadeInOut;
	public AnimationClip[] pickUpAnimations;

	public virtual void Awake()
	{
	}

	/// <summary>
	/// Called every second through the InvokeRepeating in Start. Life 40 climbs back to 100 after
	/// 60 calls.
	/// </summary>
	public virtual void RegenerateLife()
	{
		if (PlayerLife < 100)
		{
			PlayerLife += 1;
		}
	}

	public virtual IEnumerator shotgunPickup(GameObject shotgun)
	{
		GunJS.cannotChangeAnim = true;
		GunJS.Weapon.animation.CrossFade("pick_up");

		yield return new WaitForSeconds(1);
		// Setting speed to -1 and time to the clip length makes show play backwards from its end,
		// which puts the current weapon away.
		GunJS.Weapon.animation["show"].speed = -1;
		GunJS.Weapon.animation["show"].time = GunJS.Weapon.animation["show"].length;
		GunJS.Weapon.animation.CrossFade("show");
		yield return new WaitForSeconds(1);
		shotgun.SetActive(false);
		currentWeapon = "m1897";
		GunJS.currentWeapon = currentWeapon;

		// The name-to-index mapping is 1911 to 0, m4a1 to 1, m1897 to 2 and hand to 3. Here the
		// name was just set to m1897, so only index 2 applies.
		if (currentWeapon == "1911")
		{
			GunJS.weaponIndex = 0;
		}

		if (currentWeapon == "m4a1")
		{
			GunJS.weaponIndex = 1;
		}

		if (currentWeapon == "m1897")
		{
			GunJS.weaponIndex = 2;
		}

		if (currentWeapon == "hand")
		{
			GunJS.weaponIndex = 3;
		}

		if (GunJS)
		{
			StartCoroutine(GunJS.shotgunPickup());
		}
	}

	public virtual void Start()
	{
		GunJS.GetComponent("GunJS");
		DemoFppCharaJS.GetComponent("DemoFppCharaJS");
		// A name matching none of the four leaves weaponIndex unchanged.
		currentWeapon = PlayerPrefs.GetString("currentWeapon");
		GunJS.currentWeapon = currentWeapon;

		if (currentWeapon == "1911")
		{
			GunJS.weaponIndex = 0;
		}

		if (currentWeapon == "m4a1")
		{
			GunJS.weaponIndex = 1;
		}

		if (currentWeapon == "m1897")
		{
			GunJS.weaponIndex = 2;
		}

		if (currentWeapon == "hand")
		{
			GunJS.weaponIndex = 3;
		}

		// Weapon GameObject names must equal the saved strings, or the chosen weapon is
		// deactivated too.
		for (int i = 0; i < Weapons.Length; i++)
		{
			if (Weapons[i].name != currentWeapon)
			{
				Weapons[i].SetActive(false);
			}
		}

		InvokeRepeating("RegenerateLife", 1, 1);
	}

	public virtual void Update()
	{
		// The cast truncates, so 99.5 life shows as 99.
		EnergyBar.valueCurrent = (int)PlayerLife;

		if (HeadShot && canHeadShot)
		{
			HeadShot = false;
			canHeadShot = false;
			StartCoroutine(headShotEvent());
		}

		// Life at or below zero kills. The dead flag keeps Die from starting again every frame.
		if (PlayerLife <= 0 && !dead)
		{
			StartCoroutine(Die());
		}
	}

	public virtual IEnumerator Die()
	{
		// Set first so that Update, which checks dead, does not start a second Die.
		dead = true;
		DemoFppCharaJS.enabled = false;
		FPP.SetActive(false);
		guiCamera.SetActive(false);
		StartCoroutine(GunJS.died());
		mainCamera.animation.Play("mainCamera_death");
		audio.clip = deathSound;
		audio.volume = 0.7f;
		audio.Play();
		if (!fadeInOut.enabled)
		{
			fadeInOut.enabled = true;
		}

		fadeInOut.fadeSpeed = 0.3f;
		fadeInOut.fadeOut();
		// Waits for the death camera clip plus 1 s before the scene changes.
		yield return new WaitForSeconds(mainCamera.animation["mainCamera_death"].length + 1);
		Application.LoadLevel("loadAsync");
	}

	public virtual IEnumerator headShotEvent()
	{
		headShot.animation.Play("headshot_2");
		headShot.audio.clip = impactHeadshot;
		headShot.audio.Play();
		yield return new WaitForSeconds(1);
		canHeadShot = true;
	}

	/// <summary>
	/// Raises life by 1 per call. At 100 or above it clamps to 100, clears isRegenerating and
	/// cancels any repeated Invoke of itself.
	/// </summary>
	public virtual void Regenerate()
	{
		isRegenerating = true;

		if (PlayerLife >= 100)
		{
			PlayerLife = 100;
			isRegenerating = false;
			CancelInvoke("Regenerate");
		}
		else if (PlayerLife < 100)
		{
			PlayerLife += 1;
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		// Each tag is tested separately, not with else-if.
		if (col.tag == "ShotgunPickup")
		{
			// Disabling the collider first stops the two-second pickup from being triggered twice.
			col.collider.enabled = false;
			StartCoroutine(shotgunPickup(col.gameObject));
		}

		if (col.tag == "Ammo")
		{
			col.collider.gameObject.SetActive(false);
			audio.clip = ammoSound;
			audio.volume = 0.5f;
			audio.Play();

			// The 1911 gets 8 and the m4a1 gets 14. With other weapons the pickup is still used up
			// and its sound plays, but no ammo is given.
			if (currentWeapon == "1911")
			{
				GunJS.Ammo(8);
			}

			if (currentWeapon == "m4a1")
			{
				GunJS.Ammo(14);
			}
		}

		// At full life the aid pickup is left in place.
		if (col.tag == "Aid" && PlayerLife < 100)
		{
			col.collider.gameObject.SetActive(false);
			audio.clip = healthSound;
			audio.volume = 0.5f;
			audio.Play();
			PlayerLife = 100;
			if (PlayerLife > 100)
			{
				PlayerLife = 100;
			}
		}

		if (col.tag == "Silencer")
		{
			col.collider.gameObject.SetActive(false);
			audio.volume = 0.5f;
			StartCoroutine(GunJS.Silencer());
		}

		// Damage per hit is 0.5 for pistol, 1 for mp5, 1.25 for sniper, 2 for shotgun and 0.5 for
		// m4. An explosion takes 75, so two explosions kill from full life.
		if (col.tag == "EnemyBullet_pistol")
		{
			PlayerLife -= 0.5f;
			Debug.Log("foi aaaa");
		}

		if (col.tag == "EnemyBullet_mp5")
		{
			PlayerLife -= 1;
			Debug.Log("foi aaaa");
		}

		if (col.tag == "EnemyBullet_sniper")
		{
			PlayerLife -= 1.25f;
			Debug.Log("foi aaaa");
		}

		if (col.tag == "EnemyBullet_shotgun")
		{
			PlayerLife -= 2;
			Debug.Log("foi aaaa");
		}

		if (col.tag == "EnemyBullet_m4")
		{
			PlayerLife -= 0.5f;
			Debug.Log("foi aaaa");
		}

		if (col.tag == "explosion")
		{
			PlayerLife -= 75;
		}
	}
}
