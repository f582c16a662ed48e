using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class random_Col : MonoBehaviour
{
	/// <summary>
	/// Only logs player projectile contacts. Nothing else changes.
	/// </summary>
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "PlayerProjectile")
		{
			Debug.Log("tocou nessa merda");
		}
	}
}
