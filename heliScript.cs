using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class heliScript : MonoBehaviour
{
	public GameObject bullet;

	public Transform gun;

	public float fireRate = 2f;

	/// <summary>
	/// GameMaster starts this once the helicopter is in place. It fires until the helicopter is
	/// turned off or destroyed.
	/// </summary>
	public virtual IEnumerator FireNow()
	{
		while (gameObject.activeInHierarchy)
		{
			Instantiate(bullet, gun.position, gun.rotation);
			yield return new WaitForSeconds(fireRate);
		}
	}

	public virtual void Main()
	{
	}
}
