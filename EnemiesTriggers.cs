/*
 * Activates enemy groups stored on a main instance. Non-main instances resolve MainScript to its
 * component, and Events acts only for event 0.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemiesTriggers : MonoBehaviour
{
	public bool isMain;

	public GameObject[] EnemyGroups;

	public EnemiesTriggers MainScript;

	public virtual void Start()
	{
		if (!isMain)
		{
			MainScript = (EnemiesTriggers)MainScript.GetComponent("EnemiesTriggers");
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Events(int eventNumber)
	{
		if (eventNumber == 0)
		{
			MainScript.EnemyGroups[eventNumber].SetActive(true);
		}
	}

	public virtual void Main()
	{
	}
}
