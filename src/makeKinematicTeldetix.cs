/*
 * Makes the assigned Rigidbody kinematic when the component starts.
 */
using UnityEngine;

[System.Serializable]
public class makeKinematicTeldetix : MonoBehaviour {

    public Rigidbody RigidBody;
    
    public virtual void Start()
    {
        RigidBody.isKinematic = true;
    }
}
