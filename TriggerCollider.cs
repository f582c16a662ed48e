/*
 * Activates objectToEnable when a collider tagged Player or TankObject enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerCollider : MonoBehaviour
{
	public GameObject objectToEnable;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" || col.tag == "TankObject")
		{
			objectToEnable.SetActive(true);
		}
	}

	public virtual void Main()
	{
	}
}
