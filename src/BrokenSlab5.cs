/*
 * Reacts to collisions on a slab. A hit from an object tagged veichle turns off kinematic mode so
 * that physics can move the slab, and a hit from an object tagged pow spawns the drop effect at
 * the slab's position.
 */
using UnityEngine;

public class BrokenSlab5 : MonoBehaviour
{
    private Rigidbody ThisRB;
    private Transform ThisTransform;
    public GameObject SlabDropEffect;
    private GameObject SlabDropEffectObject;

    public void Start()
    {
        ThisRB = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        ThisTransform = transform;
    }

    public void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "veichle")
        {
            if (ThisRB != null)
            {
                ThisRB.isKinematic = false;
            }
        }
        else
        {
            if (coll.gameObject.tag == "pow")
            {
                SlabDropEffectObject = (GameObject)(UnityEngine.Object.Instantiate(SlabDropEffect, ThisTransform.position, Quaternion.identity));
                // Each spawned effect is destroyed two seconds after it is created.
                UnityEngine.Object.Destroy(SlabDropEffectObject, 2);
            }
        }
    }
}
