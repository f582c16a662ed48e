using System;
using UnityEngine;

[Serializable]
public class changeKinematic : MonoBehaviour
{
	/// <summary>
	/// The wave's bodies are held still until the wave starts, then handed to physics.
	/// </summary>
	public virtual void firstWave()
	{
		foreach (Rigidbody body in gameObject.GetComponentsInChildren<Rigidbody>())
		{
			body.isKinematic = false;
		}
	}

	public virtual void Main()
	{
	}
}
