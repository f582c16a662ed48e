/*
 * Runs an enemy tank. The turret faces PlayerTank every frame, and Fire spawns a bullet every 10 s
 * after a 5 s delay. Tagged trigger hits lower TankLife; at zero or below the tank shows the
 * destroyed and addLife objects, spawns an explosion, hides its bar and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyTank : MonoBehaviour
{
	public float TankLife;

	public float multiplier;

	public GameObject destroyed;

	public EnergyBar EnergyBar;

	public GameObject extraExplosion;

	public Transform Turret;

	public Transform PlayerTank;

	public GameObject bullet;

	public GameObject addLife;

	public EnemyTank()
	{
		TankLife = 100f;
		multiplier = 1f;
	}

	public virtual void Start()
	{
		EnergyBar.valueCurrent = (int)TankLife;
		InvokeRepeating("Fire", 5f, 10f);
	}

	public virtual void Fire()
	{
		Quaternion rotation = Turret.rotation;
		// Levels the turret's roll and keeps its pitch and heading.
		rotation = Quaternion.Euler(rotation.eulerAngles.x, rotation.eulerAngles.y, 0f);
		Turret.rotation = rotation;
		Instantiate(bullet, Turret.position, Turret.rotation);
	}

	public virtual void Update()
	{
		Turret.LookAt(PlayerTank);
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "TankBullet")
		{
			Hitted(2);
		}
		else
		{
			if (col.tag == "TankBullet_machinegun")
			{
				Hitted(3);
			}
			if (col.tag == "explosion")
			{
				Hitted(1);
			}
		}
	}

	/// <summary>
	/// Damage is divided by multiplier. With multiplier 2, a level 2 hit removes 10 rather than 20,
	/// and other levels change nothing.
	/// </summary>
	public virtual void Hitted(int damage)
	{
		if (damage == 1)
		{
			TankLife -= 5f / multiplier;
		}
		if (damage == 2)
		{
			TankLife -= 20f / multiplier;
		}
		if (damage == 3)
		{
			TankLife -= 2f / multiplier;
		}
		EnergyBar.valueCurrent = (int)TankLife;
		if (TankLife <= 0f)
		{
			addLife.SetActive(true);
			Instantiate(extraExplosion, gameObject.transform.position, gameObject.transform.rotation);
			EnergyBar.gameObject.SetActive(false);
			destroyed.SetActive(true);
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
