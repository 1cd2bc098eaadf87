/*
 * Sets TaskCanFinish on the slab task script to false when a collider tagged TagToCheck enters
 * this trigger, and back to true when such a collider leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class LoaderCheckCollider5 : MonoBehaviour
{
    public TaskCompSlabs5 TaskCompSlabScript;
    public string TagToCheck;

    public virtual void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == TagToCheck) {
            TaskCompSlabScript.TaskCanFinish = false;
        }
    }

    public virtual void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == TagToCheck) {
            TaskCompSlabScript.TaskCanFinish = true;
        }
    }
}
