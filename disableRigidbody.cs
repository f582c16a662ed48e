/*
 * Turns off the NavMeshObstacle on this object when disableNavMeshObstacle is called.
 */
using System;
using UnityEngine;

[Serializable]
public class disableRigidbody : MonoBehaviour
{
	public virtual void disableNavMeshObstacle()
	{
		((NavMeshObstacle)GetComponent(typeof(NavMeshObstacle))).enabled = false;
	}

	public virtual void Main()
	{
	}
}
