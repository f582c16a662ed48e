/*
 * On the first trigger contact with a TankObject, this pushes its own rigidbody away from the
 * tank, and already keeps it from happening again. Before the push, it calls
 * disableNavMeshObstacle on a disableRigidbody component on the same object, if there is one.
 */
using System;
using UnityEngine;

[Serializable]
public class addForceWhenCollided : MonoBehaviour
{
    public bool isTank = true;
    public bool already = false;
    public int force = 100;
    public disableRigidbody disableRigidbody;

    public virtual void Start() =>
        this.disableRigidbody = (disableRigidbody)GetComponent("disableRigidbody");

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.tag == "TankObject" && !already)
        {
            ExplodeIt(col);
        }
    }

    public virtual void ExplodeIt(Collider col)
    {
        // Skipped when Start found no disableRigidbody component.
        if (this.disableRigidbody)
        {
            this.disableRigidbody.disableNavMeshObstacle();
        }
        already = true;
        // The push points from the tank to this object, scaled by force.
        rigidbody.AddForce((transform.position - col.transform.position) * force);
        Debug.Log("addou forca");
    }

    public virtual void Main() {}
}
