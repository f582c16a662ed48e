/*
 * Logs a debug message whenever a collider tagged PlayerProjectile enters.
 */
using System;
using UnityEngine;

[Serializable]
public class random_Col : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "PlayerProjectile")
		{
			Debug.Log("tocou nessa merda");
		}
	}
}
