/*
 * When a collider tagged TagName enters the trigger, this turns off the object's box collider and
 * waits delayTime seconds. It then spawns the RagDoll prefab at this object's position and
 * rotation and destroys this object. When isFather is set, it instead pushes the ragdoll along
 * this object's up axis and destroys the parent.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DieScript : MonoBehaviour
{
    public GameObject RagDoll;
    public string TagName = "PlayerProjectile";
    public int delayTime;
    public bool isFather;

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.tag == TagName)
        {
            ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
            yield return new WaitForSeconds(delayTime);
            GameObject RagDollInstantiated = (GameObject)Instantiate(RagDoll, this.transform.position, this.transform.rotation);
            Debug.Log("instantiou");
            if (!isFather)
            {
                Destroy(this.gameObject);
            }
            else
            {
                RagDollInstantiated.rigidbody.AddForce(this.transform.up * 10000f);
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }

    public virtual void Main() {}
}
