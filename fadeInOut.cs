using System;
using UnityEngine;

[Serializable]
public class fadeInOut : MonoBehaviour
{
	public Texture fadeTexture;

	public float alpha;

	public float fadeSpeed = 1f;

	public int fadeDir;

	public virtual void fadeIn()
	{
		fadeDir = -1;
	}

	public virtual void fadeOut()
	{
		fadeDir = 1;
	}

	public virtual void Update()
	{
		// fadeIn clears the screen and fadeOut covers it, fadeSpeed of the way a second.
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(0f, 0f, 0f, alpha);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeTexture);
	}

	public virtual void Main()
	{
	}
}
