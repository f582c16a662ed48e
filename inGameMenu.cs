using System;
using UnityEngine;

[Serializable]
public class inGameMenu : MonoBehaviour
{
	public bool paused;

	public virtual void Update()
	{
		// Escape is the phone's back key: it pauses the game, and again resumes it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			paused = !paused;
			Time.timeScale = paused ? 0f : 1f;
		}
	}

	public virtual void Main()
	{
	}
}
