// Stand-in for Energy Bar Toolkit (a paid asset): the bar's value, which the scripts set.
using System;
using UnityEngine;

[Serializable]
public class EnergyBar : MonoBehaviour
{
    public int valueCurrent;
}
