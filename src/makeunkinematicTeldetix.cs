/*
 * Makes the assigned Rigidbody non-kinematic, so physics moves it, on Start.
 */
using UnityEngine;

[System.Serializable]
public class makeunkinematicTeldetix : MonoBehaviour {

    public Rigidbody RigidBody;
    
    public virtual void Start()
    {
        RigidBody.isKinematic = false;
    }
}
