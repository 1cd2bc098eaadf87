/*
 * Counts colliders tagged "liftobject" that are inside this trigger. When the count reaches
 * exactly NeedCollisions, it runs a completion coroutine on the collider that brought it there.
 * That coroutine may hide a child of that object, reparent it and show a message for two seconds.
 * It then tells TotalObjectsCount to enable its guide mark box and deactivates ThisObject.
 */
using System;
using UnityEngine;

[Serializable]
public class JobCompObjects5 : MonoBehaviour
{
    public TaskCompObjects5 TotalObjectsCount;
    public GameObject ThisObject;
    public GameObject MessageBox;
    public GameObject Message;
    public int NeedCollisions;
    
    private int CollisionCount;
    public GameObject LiftSensor;
    public Transform FinalParent;

    public virtual void OnEnable() {
        if (LiftSensor) {
            LiftSensor.SetActive(true);
        }
    }

    public virtual void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "liftobject") {
            CollisionCount++;
            // The check is for exact equality. With NeedCollisions 2, the second object to enter
            // starts AllDone, but a third entry without an exit in between does not.
            if (CollisionCount == NeedCollisions) {
                StartCoroutine(this.AllDone(coll.transform));
            }
        }
    }

    public virtual void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == "liftobject") {
            CollisionCount--;
        }
    }

    private System.Collections.IEnumerator AllDone(Transform collidingobject) {
        if (LiftSensor) {
            collidingobject.GetChild(1).gameObject.SetActive(false);
        }
        if (FinalParent) {
            collidingobject.parent = FinalParent;
        }
        if (MessageBox && Message) {
            MessageBox.SetActive(true);
            Message.SetActive(true);
            yield return new WaitForSeconds(2f);
            MessageBox.SetActive(false);
            Message.SetActive(false);
        }
        TotalObjectsCount.EnableGuideMarkBox();
        ThisObject.SetActive(false);
    }
}
