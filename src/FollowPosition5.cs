/*
 * Copies another transform's world position onto mytransform each physics step.
 */
using UnityEngine;

public class FollowPosition5 : MonoBehaviour {
	
	public Transform mytransform;
	public Transform PositionToFollow;
	
	void FixedUpdate () {
		
		mytransform.position = PositionToFollow.position;
	}
}
