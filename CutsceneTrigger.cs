/*
 * When an object tagged TankObject enters this trigger, the first BoxCollider found here is
 * disabled and the GameMaster_03 cutscene coroutine starts.
 */
using System;
using UnityEngine;

[Serializable]
public class CutsceneTrigger : MonoBehaviour
{
	public GameMaster_03 GameMaster;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "TankObject")
		{
			CallGameMaster();
		}
	}

	public virtual void CallGameMaster()
	{
		((BoxCollider)GetComponent(typeof(BoxCollider))).enabled = false;
		// The coroutine runs on this component, so disabling or destroying this object stops it.
		StartCoroutine(GameMaster.startCutscene());
	}

	public virtual void Main()
	{
	}
}
