/*
 * A destructible tower that loses life on each PlayerProjectile trigger. Update then runs the
 * destruction effects for tower 1 or tower 2 once when life reaches zero.
 */
using System;
using UnityEngine;

[Serializable]
public class towerScript : MonoBehaviour
{
	public int towerNumber = 0;
	public int towerLife = 100;
	public bool alreadyDestroyed = false;
	public GameObject explosion;
	public BoxCollider blocker;
	public GameObject arrows_01;
	public GameObject objectsToActivate2;
	public GameObject enemiesToEnable;
	public AudioClip explosionSound;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "PlayerProjectile" && !alreadyDestroyed)
		{
			callEvent();
		}
	}

	/// <summary>
	/// Tower 1 falls after 4 hits (100 to 0) and tower 2 after 5 hits. Any other towerNumber takes
	/// no damage.
	/// </summary>
	public virtual void callEvent()
	{
		if (towerLife > 0)
		{
			if (towerNumber == 1)
			{
				towerLife -= 25;
			}

			if (towerNumber == 2)
			{
				towerLife -= 20;
			}
		}
	}

	public virtual void Update()
	{
		// alreadyDestroyed guards both this block and the trigger, so the effects play only once.
		if (towerLife <= 0 && !alreadyDestroyed)
		{
			alreadyDestroyed = true;

			if (towerNumber == 1)
			{
				explosion.SetActive(true);
				ExplosionSound();
				animation.Play("fallingTower");
				blocker.enabled = false;
				arrows_01.SetActive(false);
				enemiesToEnable.SetActive(true);
			}

			if (towerNumber == 2)
			{
				ExplosionSound();
				arrows_01.SetActive(false);
				explosion.SetActive(true);
				animation.Play("fallingTower_02");
				objectsToActivate2.SetActive(true);
			}
		}
	}

	public virtual void ExplosionSound()
	{
		audio.clip = explosionSound;
		audio.Play();
	}
}
