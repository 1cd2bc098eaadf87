/*
 * Tracks the target's x and z each physics step while keeping this transform's own height.
 */
using UnityEngine;

public class ProjectorFollow : MonoBehaviour {

	public Transform Target;
	public Transform ThisTransform;

	void Start () {
	
	}
	
	void FixedUpdate () {
		ThisTransform.position = new Vector3 (Target.position.x, ThisTransform.position.y, Target.position.z);
	}
}
