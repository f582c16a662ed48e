// Stand-in for Control Freak (a paid asset): CFInput reads the engine's Input, and the two demo classes
// the scripts use.
using System;
using UnityEngine;

public static class CFInput
{
    public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
    public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
    public static bool GetButtonUp(string buttonName) => Input.GetButtonUp(buttonName);
    public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}

// The demo's first-person walker: while enabled it moves its transform from the axes at walkSpeed.
[Serializable]
public class DemoFppCharaJS : MonoBehaviour
{
    public static bool cannotWalk;
    public bool aimingGun;
    public float walkSpeed = 6;

    public virtual void Update()
    {
        if (!cannotWalk) transform.Translate(new Vector3(CFInput.GetAxis("Horizontal"), 0, CFInput.GetAxis("Vertical")) * walkSpeed * Time.deltaTime);
    }
}

// The demo's bullet: only its type is used.
[Serializable]
public class BulletJS : MonoBehaviour { }
