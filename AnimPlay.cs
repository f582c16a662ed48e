/*
 * Plays one Animator state on start: a random entry of animationName when randomPlay is set,
 * otherwise the entry at animNumber.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimPlay : MonoBehaviour
{
	public Animator anim;

	public string[] animationName;

	public bool randomPlay;

	public int animNumber;

	public AnimPlay()
	{
		randomPlay = true;
	}

	public virtual void Start()
	{
		if (randomPlay)
		{
			// With int arguments the upper bound is excluded, so the index stays inside the array.
			animNumber = UnityEngine.Random.Range(0, animationName.Length);
			Debug.Log("Randomically playing death animation '" + animationName[animNumber] + "'.");
		}
		else
		{
			Debug.Log("Animation '" + animationName[animNumber] + "' was previously defined to play.");
		}
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.Play(animationName[animNumber]);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
