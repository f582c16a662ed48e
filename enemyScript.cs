/*
 * Tracks a soldier's life from trigger hits and turns it into a ragdoll once. Part colliders with
 * a nonzero bodyPart pass projectile hits to c, whose Damage scales by weapon and part, while
 * other bullet tags subtract fixed amounts from this object's EnemyLife. An explosion, or life
 * reaching zero in Update, spawns the ragdoll through c when MainObj is set, else through this
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyScript : MonoBehaviour
{
	public bool CanInstRagdoll;

	public GameObject MainObj;

	public enemyScript c;

	public int bodyPart;

	public int EnemyLife = 100;

	public GameObject headShot;

	public GameObject soldierRagdoll;

	public GameObject enemyDying;

	public bool randomPlay = true;

	public int animNumber;

	public bool isUACK;

	public string currentWeapon;

	public GameObject[] colliders;

	public int timeToGo = 30;

	private bool goDown;

	public bool dying;

	public bool canGoDown = true;

	public GameObject EnemyMate;

	public bool isTank;

	public GameObject tankEnable;

	public bool forceRagdoll;

	public virtual void Start()
	{
		CanInstRagdoll = true;
		// The stored weapon picks Damage's multiplier; an M240 bullet overwrites it with "M240".
		currentWeapon = PlayerPrefs.GetString("currentWeapon");
	}

	/// <summary>
	/// Runs only if started as a coroutine, then clears goDown every three seconds forever.
	/// </summary>
	public virtual System.Collections.IEnumerator goDownEvent()
	{
		for (;;)
		{
			yield return new WaitForSeconds(3f);
			goDown = false;
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "PlayerProjectile" && bodyPart != 0)
		{
			// A part collider passes the hit to c, which holds the shared life; bodyPart 0 takes
			// no part-based damage here. The hit flashes the player's hit reticle.
			c.Damage(bodyPart);
			GunJS.Hitted = true;
		}
		if (col.tag == "PlayerBullet_M240")
		{
			currentWeapon = "M240";
			EnemyLife -= 33;
		}
		if (col.tag == "TankBullet_machinegun")
		{
			EnemyLife -= 25;
		}
		if (col.tag == "MateProjectile")
		{
			EnemyLife -= 5;
		}
		if (col.tag == "TankBullet")
		{
			EnemyLife = 0;
		}
		// Only explosions go on to the ragdoll step; every other tag stops here.
		if (!(col.tag == "explosion"))
		{
			return;
		}
		if (MainObj)
		{
			c.InstantiateRagdoll();
		}
		if (!MainObj)
		{
			InstantiateRagdoll();
		}
	}

	public virtual void Update()
	{
		// Life run out kills the soldier once, the way an explosion does.
		if (EnemyLife <= 0 && !dying)
		{
			dying = true;
			if (MainObj)
			{
				c.InstantiateRagdoll();
			}
			else
			{
				InstantiateRagdoll();
			}
		}
	}

	public virtual void InstantiateRagdoll()
	{
		if (CanInstRagdoll)
		{
			UnityEngine.Object.Instantiate(soldierRagdoll, gameObject.transform.position, gameObject.transform.rotation);
			// Destroy waits until the frame ends, so this flag stops a second spawn within the
			// same frame.
			CanInstRagdoll = false;
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Damage(int n)
	{
		// Example: an M240 hit on part 2 removes 24 life, and on part 1 removes 200 and spawns
		// headShot.
		int multiplier = 1;
		if (currentWeapon == "1911")
		{
			multiplier = 1;
		}
		if (currentWeapon == "M240")
		{
			multiplier = 2;
		}
		if (n == 1)
		{
			EnemyLife -= 100 * multiplier;
			main_Player.HeadShot = true;
			UnityEngine.Object.Instantiate(headShot, gameObject.transform.position, gameObject.transform.rotation);
			Debug.Log("Part: " + n);
		}
		if (n == 2)
		{
			EnemyLife -= 12 * multiplier;
		}
		Debug.Log("Part: " + n);
		if (n == 3)
		{
			EnemyLife -= 6 * multiplier;
			Debug.Log("Part: " + n);
		}
	}

	public virtual void Main()
	{
	}
}
