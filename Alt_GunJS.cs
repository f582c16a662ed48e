/*
 * Drives the player's gun and life. Each frame while life is above zero, the instance flagged
 * father reads the Reload and Fire inputs. Holding Fire plays a looping shot sound and the shoot
 * animation, and releasing Fire stops them. Reload refills the magazine after two seconds,
 * Regenerate adds life once a second, and hitted subtracts damage by hit level. When life reaches
 * zero or below, Die runs once and restarts the scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Alt_GunJS : MonoBehaviour
{
	public bool father;

	public GameObject fatherObject;

	public GameObject GuiCamera;

	private Alt_GunJS fatherGun;

	public GameObject weapon;

	public string fireAnimation;

	public float PlayerLife;

	public int bullets;

	public TextMesh guiBullets;

	public AnimationClip[] animations;

	public AudioClip shootingSound;

	public GameObject muzzleFlash;

	public EnergyBar EnergyBarHot;

	public EnergyBar EnergyBar;

	public bool alreadyHot;

	public AudioClip hotMetal;

	public bool invoking;

	public int barLimit;

	public GameObject Projectile;

	public Transform aimDir;

	public GameObject targ;

	public bool followCamera;

	public bool dying;

	public GameObject guiCamera;

	public GameObject gunCamera;

	public AudioClip deadSound;

	public AudioClip reloadSound;

	public bool isReloading;

	public bool isPlayinFire;

	public Alt_GunJS()
	{
		father = true;
		PlayerLife = 100f;
		bullets = 100;
		barLimit = 100;
	}

	public virtual void Start()
	{
		guiBullets.text = bullets + "/\u221e";
		EnergyBar.valueCurrent = (int)PlayerLife;
		if (!father)
		{
			// A non-father instance caches the father's component, so fatherObject must be set on
			// it; the father leaves fatherGun null.
			fatherGun = (Alt_GunJS)fatherObject.GetComponent("Alt_GunJS");
		}
		if (father)
		{
			GuiCamera.SetActive(true);
		}
		// Starts after 1 s and repeats each second. A value above 0 and below 100 gains 1 per
		// tick, so 97.5 becomes 100.5.
		InvokeRepeating("Regenerate", 1f, 1f);
	}

	public virtual void Regenerate()
	{
		if (!(PlayerLife >= 100f) && !(PlayerLife <= 0f))
		{
			PlayerLife += 1f;
			EnergyBar.valueCurrent = (int)PlayerLife;
		}
	}

	public virtual void Update()
	{
		if (!(PlayerLife <= 0f))
		{
			if (followCamera)
			{
				transform.position = targ.transform.position;
			}
			if (father)
			{
				// StartCoroutine runs Reload up to its first yield at once, so isReloading is
				// already true on return and neither check starts a second reload; an empty
				// magazine reloads without input.
				if (CFInput.GetButtonDown("Reload") && !isReloading)
				{
					StartCoroutine(Reload());
				}
				if (bullets <= 0 && !isReloading)
				{
					StartCoroutine(Reload());
				}
				Debug.Log(bullets + " | " + isReloading + " | " + isPlayinFire);
				// isPlayinFire stops the looping sound from restarting each frame while Fire stays
				// held; release and Reload clear it.
				if (CFInput.GetButton("Fire") && bullets > 0 && !isReloading && !isPlayinFire)
				{
					audio.volume = 0.7f;
					audio.clip = shootingSound;
					audio.loop = true;
					audio.Play();
					isPlayinFire = true;
				}
				if (CFInput.GetButton("Fire") && !isReloading)
				{
					if (bullets <= 0)
					{
						return;
					}
					weapon.animation.clip = animations[0];
					weapon.animation.Play("Machinegun_shoot");
				}
				if (CFInput.GetButtonUp("Fire") && !isReloading)
				{
					weapon.animation.Stop(fireAnimation);
					audio.loop = false;
					audio.Stop();
					isPlayinFire = false;
				}
			}
		}
		else if (!dying)
		{
			// Die sets dying before its first yield, so later frames with life still at or below
			// zero do not start it again.
			StartCoroutine(Die());
		}
	}

	/// <summary>
	/// Always refills to 100, whatever value bullets had.
	/// </summary>
	public virtual IEnumerator Reload()
	{
		isReloading = true;
		isPlayinFire = false;
		audio.clip = reloadSound;
		audio.Play();
		yield return new WaitForSeconds(2f);
		audio.Stop();
		bullets = 100;
		guiBullets.text = bullets + "/\u221e";
		isReloading = false;
	}

	public virtual IEnumerator Die()
	{
		audio.clip = deadSound;
		audio.volume = 0.7f;
		audio.loop = false;
		audio.Play();
		dying = true;
		weapon.transform.parent.animation.Play("TooMachine_down");
		guiCamera.SetActive(false);
		((aimControlFreak)GetComponent("aimControlFreak")).enabled = false;
		((fadeInOut)GetComponent("fadeInOut")).fadeOut();
		yield return new WaitForSeconds(1.5f);
		gunCamera.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// The reload comes 2 s after Die starts, after the fade and camera switch-off.
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void coldWeapon()
	{
	}

	/// <summary>
	/// Each call spends one bullet, updates the counter text, spawns Projectile at aimDir's
	/// position and rotation, and shows muzzleFlash for 0.05 s.
	/// </summary>
	public virtual IEnumerator Fire()
	{
		muzzleFlash.SetActive(true);
		bullets = bullets - 1;
		guiBullets.text = bullets + "/\u221e";
		Instantiate(Projectile, aimDir.position, aimDir.rotation);
		yield return new WaitForSeconds(0.05f);
		muzzleFlash.SetActive(false);
	}

	/// <summary>
	/// Damage by level is 1, 2, 2.5, 6 and 10 for n from 1 to 5; any other n leaves life unchanged
	/// but still refreshes the bar. For example, 50 hit with n 3 becomes 47.5 and shows as 47 after
	/// the int cast.
	/// </summary>
	public virtual void hitted(int n)
	{
		if (n == 1)
		{
			PlayerLife -= 1f;
		}
		if (n == 2)
		{
			PlayerLife -= 2f;
		}
		if (n == 3)
		{
			PlayerLife -= 2.5f;
		}
		if (n == 4)
		{
			PlayerLife -= 6f;
		}
		if (n == 5)
		{
			PlayerLife -= 10f;
		}
		EnergyBar.valueCurrent = (int)PlayerLife;
	}

	public virtual void Main()
	{
	}
}
