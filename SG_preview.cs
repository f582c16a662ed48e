/*
 * A preview controller for the shotgun model. OnGUI draws a row of buttons, and each button either
 * plays clips on the target's Animation directly or starts a coroutine that chains clips with
 * timed waits. The fields drawed, zoomIn and playerview hold state shared between presses: whether
 * the gun is drawn, whether it is aimed, and whether first-person parts are visible. Aiming sets
 * zoomStart or unZoom, and Update then moves the camera's field of view one step per frame. Most
 * other actions reset the field of view to 50 at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SG_preview : MonoBehaviour
{
	/// <summary>
	/// Clips played in turn after each fire, one per press.
	/// </summary>
	public AnimationClip[] pumplist;
	public GameObject target;
	/// <summary>
	/// Index into pumplist for the next fire press.
	/// </summary>
	private int pumpnumber = 0;
	private bool drawed = true;
	/// <summary>
	/// Aiming only works while this is true, that is, while the first-person meshes are shown.
	/// </summary>
	private bool playerview = true;
	/// <summary>
	/// True means not aimed yet, so the next aim press zooms in.
	/// </summary>
	private bool zoomIn = true;
	private bool zoomStart;
	private bool unZoom;

	public virtual void Update()
	{
		if (zoomStart)
		{
			// The field of view shrinks by 1 per frame and stops once it is below 31, so 50
			// reaches 30 in 20 frames.
			camera.fieldOfView = camera.fieldOfView - 1;
			if (camera.fieldOfView < 31)
			{
				zoomStart = false;
			}
		}
		else if (unZoom)
		{
			// FOV grows by 1 per frame until above 49.1, so 30 returns to 50 in 20 frames. A zoom-in
			// still running finishes first.
			camera.fieldOfView = camera.fieldOfView + 1;
			if (camera.fieldOfView > 49.1f)
			{
				unZoom = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, 120, 25), "random fire (3)"))
		{
			// Each press starts a new coroutine, and its delayed Play calls can cut into clips
			// started by later presses.
			StartCoroutine(fire());
		}

		if (GUI.Button(new Rect(140, 10, 70, 25), "reload"))
		{
			reload();
		}

		if (GUI.Button(new Rect(220, 10, 115, 25), "draw/holster "))
		{
			StartCoroutine(drawholster());
		}

		if (GUI.Button(new Rect(345, 10, 30, 25), "run "))
		{
			run();
		}

		if (GUI.Button(new Rect(385, 10, 110, 25), "Aim in & out"))
		{
			StartCoroutine(aimInOut());
		}

		if (GUI.Button(new Rect(505, 10, 80, 25), "Aim shot"))
		{
			StartCoroutine(aimshot());
		}

		if (GUI.Button(new Rect(595, 10, 130, 25), "player/world model"))
		{
			switchview();
		}
	}

	public virtual IEnumerator fire()
	{
		camera.fieldOfView = 50;
		target.animation.Play("fire");
		yield return new WaitForSeconds(0.3f);
		// pumpnumber cycles through every pumplist clip, back to 0 after the last.
		target.animation.Play(pumplist[pumpnumber].name);
		pumpnumber++;
		if (pumpnumber == pumplist.Length)
		{
			pumpnumber = 0;
		}

		yield return new WaitForSeconds(0.8f);
		target.animation.Play("idle");
	}

	public virtual void reload()
	{
		camera.fieldOfView = 50;
		target.animation.Play("reloadStart");
		target.animation.CrossFade("reloadCycle", 0.65f);
	}

	public virtual void run()
	{
		camera.fieldOfView = 50;
		target.animation.Play("runStart");
		target.animation.CrossFade("running", 0.5f);
	}

	/// <summary>
	/// Does nothing in world-model view. Zooming in waits 0.5 s for the aimIn clip before the
	/// camera zoom starts. Zooming out starts unZoom at once.
	/// </summary>
	public virtual IEnumerator aimInOut()
	{
		if (zoomIn && playerview)
		{
			target.animation.Play("aimIn");
			zoomIn = false;
			yield return new WaitForSeconds(0.5f);
			zoomStart = true;
			animation.Play("camAimIn");
		}
		else if (!zoomIn && playerview)
		{
			target.animation.Play("aimOut");
			zoomIn = true;
			unZoom = true;
			animation.Play("camAimOut");
		}
	}

	/// <summary>
	/// Holstering only plays the clip. Drawing waits 1.3 s for the draw clip and then returns to
	/// idle.
	/// </summary>
	public virtual IEnumerator drawholster()
	{
		camera.fieldOfView = 50;
		if (drawed)
		{
			target.animation.Play("holster");
			drawed = false;
		}
		else
		{
			target.animation.Play("draw");
			drawed = true;
			yield return new WaitForSeconds(1.3f);
			target.animation.Play("idle");
		}
	}

	/// <summary>
	/// If the gun is already aimed, it fires at once. Otherwise it aims in as aimInOut does and
	/// fires 0.75 s after the camera zoom starts.
	/// </summary>
	public virtual IEnumerator aimshot()
	{
		if (!zoomIn && playerview)
		{
			target.animation.Play("aimFire");
			target.animation.CrossFade("aimPump", 0.2f);
		}
		else if (zoomIn && playerview)
		{
			target.animation.Play("aimIn");
			zoomIn = false;
			yield return new WaitForSeconds(0.5f);
			zoomStart = true;
			animation.Play("camAimIn");
			yield return new WaitForSeconds(0.75f);
			target.animation.Play("aimFire");
			target.animation.CrossFade("aimPump", 0.2f);
		}
	}

	/// <summary>
	/// Looks up the objects by name on every call, so they must exist under exactly these names.
	/// One state shows only SG_HP; the other shows hands, shell and SGmesh instead.
	/// </summary>
	public virtual void switchview()
	{
		if (playerview)
		{
			GameObject.Find("SG_HP").renderer.enabled = true;
			GameObject.Find("hands").renderer.enabled = false;
			GameObject.Find("shell").renderer.enabled = false;
			GameObject.Find("SGmesh").renderer.enabled = false;
			playerview = false;
		}
		else
		{
			GameObject.Find("SG_HP").renderer.enabled = false;
			GameObject.Find("hands").renderer.enabled = true;
			GameObject.Find("shell").renderer.enabled = true;
			GameObject.Find("SGmesh").renderer.enabled = true;
			playerview = true;
		}
	}
}
