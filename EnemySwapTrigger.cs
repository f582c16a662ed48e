/*
 * Swaps one enemy object for another once, when a Player-tagged collider enters or Fire is
 * pressed. It sets the soldier's Alert flag, waits delayTime, then disables EnemyDisable and
 * enables EnemyEnable.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemySwapTrigger : MonoBehaviour
{
	public GameObject EnemyDisable;

	public GameObject EnemyEnable;

	public float delayTime;

	public bool alreadyEnabled;

	public GameObject Soldier;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			StartCoroutine(ChangeEnemy());
		}
	}

	public virtual void Update()
	{
		if (CFInput.GetButtonDown("Fire"))
		{
			StartCoroutine(ChangeEnemy());
		}
	}

	public virtual IEnumerator ChangeEnemy()
	{
		if (!alreadyEnabled)
		{
			((Animator)Soldier.GetComponent(typeof(Animator))).SetBool("Alert", true);
			yield return new WaitForSeconds(delayTime);
			// Without EnemyDisable the trigger deactivates itself instead, and alreadyEnabled
			// stays false.
			if (EnemyDisable == null)
			{
				gameObject.SetActive(false);
				yield break;
			}
			alreadyEnabled = true;
			EnemyDisable.SetActive(false);
			EnemyEnable.SetActive(true);
		}
	}

	public virtual void Main()
	{
	}
}
