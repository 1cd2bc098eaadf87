/*
 * Draws an editor gizmo: a small green cube at this point and, when next is set, a green line to
 * that point.
 */
using System;
using UnityEngine;

[Serializable]
public class CurvePointShow : MonoBehaviour
{
	public Transform next;

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawCube(transform.position, new Vector3(0.2f, 0.2f, 0.2f));
		if (next)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, next.position);
		}
	}
}
