/*
 * Flies this plane around a closed loop of waypoints. Their positions are copied once at Start,
 * and each physics step the plane turns toward the current one, tilted by RotationNeeded, and
 * moves toward it. Trigger tags change the tilt, or start coroutines that step CurrrentSpeed
 * toward MaxSpeed or MinSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAeroplane5 : MonoBehaviour
{
	public Transform ThisPlane;

	public Transform[] Waypoints;

	/// <summary>
	/// Filled once in Start, so moving a waypoint Transform afterwards does not change the path.
	/// </summary>
	private Vector3[] WaypointsPos;

	private int TotalWaypoints;

	public float CurrrentSpeed;

	public float MaxSpeed = 10f;

	public float MinSpeed = 1f;

	private int i;

	private Vector3 RelativePos;

	private Quaternion RelativeRot;

	private Quaternion RotX;

	private Quaternion RotY;

	public float RotationNeeded;

	public virtual void Start()
	{
		TotalWaypoints = Waypoints.Length;
		i = 0;
		WaypointsPos = new Vector3[TotalWaypoints];
		for (int j = 0; j < TotalWaypoints; j++)
		{
			WaypointsPos[j] = Waypoints[j].position;
		}
		CurrrentSpeed = MinSpeed;
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "planeup")
		{
			RotationNeeded = 20f;
			return;
		}
		if (coll.gameObject.tag == "planedown")
		{
			RotationNeeded = 0f;
			return;
		}
		if (coll.gameObject.tag == "planemove")
		{
			StartCoroutine(SpeedUp());
			return;
		}
		if (coll.gameObject.tag == "planestop")
		{
			StartCoroutine(SpeedDown());
		}
	}

	public virtual void FixedUpdate()
	{
		RelativePos = WaypointsPos[i] - ThisPlane.position;
		// A squared distance of 0.5 is a reach of about 0.71 units. Rotation this step still uses
		// the old target's offset, while the move below already heads for the new one.
		if (!(RelativePos.sqrMagnitude > 0.5f))
		{
			i++;
		}
		if (i >= TotalWaypoints)
		{
			i = 0;
		}
		RotX = Quaternion.AngleAxis(RotationNeeded, -ThisPlane.right);
		RotY = Quaternion.LookRotation(RelativePos);
		RelativeRot = RotX * RotY;
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so each step closes only that
		// small fraction of the remaining turn.
		ThisPlane.rotation = Quaternion.Slerp(ThisPlane.rotation, RelativeRot, Time.deltaTime);
		ThisPlane.position = Vector3.MoveTowards(ThisPlane.position, WaypointsPos[i], Time.deltaTime * CurrrentSpeed);
	}

	public virtual System.Collections.IEnumerator SpeedUp()
	{
		// With MinSpeed 1 and MaxSpeed 10, speed climbs 2 through 9 with a 0.3 second wait after
		// each, then reaches 10 and stops. If the step would overshoot, the speed is clamped to
		// MaxSpeed.
		while (CurrrentSpeed != MaxSpeed)
		{
			CurrrentSpeed++;
			if (CurrrentSpeed < MaxSpeed)
			{
				yield return new WaitForSeconds(0.3f);
				continue;
			}
			CurrrentSpeed = MaxSpeed;
			break;
		}
		// Also sets the value when the loop never ran.
		CurrrentSpeed = MaxSpeed;
	}

	public virtual System.Collections.IEnumerator SpeedDown()
	{
		while (CurrrentSpeed != MinSpeed)
		{
			CurrrentSpeed--;
			if (CurrrentSpeed > MinSpeed)
			{
				yield return new WaitForSeconds(0.3f);
				continue;
			}
			CurrrentSpeed = MinSpeed;
			break;
		}
		CurrrentSpeed = MinSpeed;
	}
}
