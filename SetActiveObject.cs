/*
 * Turns on ObjectToActive whenever something calls activeObject.
 */
using System;
using UnityEngine;

[Serializable]
public class SetActiveObject : MonoBehaviour
{
    public GameObject ObjectToActive;

    public virtual void activeObject() => ObjectToActive.SetActive(true);

    public virtual void Main() {}
}
