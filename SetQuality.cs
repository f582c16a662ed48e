/*
 * Applies the quality level stored in level when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class SetQuality : MonoBehaviour
{
    public int level;
    
    public virtual void Start() => QualitySettings.SetQualityLevel(level);

    public virtual void Main() {}
}
