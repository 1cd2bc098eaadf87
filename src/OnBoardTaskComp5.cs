/*
 * When a collider tagged "taskcomp" enters this trigger, sends LastBitDone to ConnectedTaskObj as
 * a message.
 */
using System;
using UnityEngine;

[Serializable]
public class OnBoardTaskComp5 : MonoBehaviour
{
    public GameObject ConnectedTaskObj;

    public virtual void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "taskcomp") {
            ConnectedTaskObj.SendMessage("LastBitDone");

        }
    }
}
