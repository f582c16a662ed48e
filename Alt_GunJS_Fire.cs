/*
 * Starts the father's Fire coroutine on this component whenever Fire is called.
 */
using System;
using UnityEngine;

[Serializable]
public class Alt_GunJS_Fire : MonoBehaviour
{
    public Alt_GunJS father;
    public virtual void Fire() => StartCoroutine_Auto(father.Fire());
    public virtual void Main() {}
}
