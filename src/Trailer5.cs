/*
 * Matches each visual wheel mesh to its wheel collider's pose every physics step, pairing the two
 * arrays by index.
 */
using UnityEngine;
using System;

[Serializable]
public class Trailer5 : MonoBehaviour
{
    public WheelCollider[] ColliderWheels;
    public Transform[] VisualWheels;
    Vector3 VisualWheelsPos;
    Quaternion VisualWheelsRot;
    float ArrayLength;

    /// <summary>
    /// The length is read on enable, so VisualWheels needs at least as many entries as
    /// ColliderWheels.
    /// </summary>
    public virtual void OnEnable() => ArrayLength = ColliderWheels.Length;
    
       
    public virtual void FixedUpdate()
    {  
        for (int i = 0; i < ArrayLength; i++)
        {
            ColliderWheels[i].GetWorldPose(out VisualWheelsPos, out VisualWheelsRot);
            VisualWheels[i].position = VisualWheelsPos;
            VisualWheels[i].rotation = VisualWheelsRot;
        }
    }
	
}
