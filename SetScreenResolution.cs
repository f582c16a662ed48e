/*
 * Start and Main are both empty, so this component does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SetScreenResolution : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Main() {}
}
