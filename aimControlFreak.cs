using System;
using UnityEngine;

[Serializable]
public class aimControlFreak : MonoBehaviour
{
	public float sensitivity = 2f;

	public virtual void Update()
	{
		// Mouse X turns the view about the world's up, Mouse Y tilts it about its own side.
		transform.rotation = Quaternion.Euler(0f, CFInput.GetAxis("Mouse X") * sensitivity, 0f) * transform.rotation * Quaternion.Euler(-CFInput.GetAxis("Mouse Y") * sensitivity, 0f, 0f);
	}

	public virtual void Main()
	{
	}
}
