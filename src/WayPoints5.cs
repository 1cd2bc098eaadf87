/*
 * Drives several cars along one shared loop of waypoints. Each car keeps its own target index in
 * carsnextpos. They all share a single carspeed, so stopcar halts every car at once, and movecar
 * restores the speed from Awake after two seconds.
 */
using System;

using System.Collections;
using UnityEngine;

[Serializable]
public class WayPoints5 : MonoBehaviour
{
	public Transform[] waypoints;

	private Vector3[] waypointspos;

	private int totalwaypoints;

	public Transform[] carsT;

	private int totalcars;

	/// <summary>
	/// Needs one valid waypoint index per entry in carsT. These are the cars' starting targets.
	/// </summary>
	public int[] carsnextpos;

	public float carspeed = 5f;

	private float normalcarspeed;

	private int j;

	private Vector3 relativepos;

	private Quaternion relativerot;

	public virtual void Awake()
	{
		// Recorded once, so movecar always restores the speed set in the Inspector.
		normalcarspeed = carspeed;
		totalcars = carsT.Length;
		waypointspos = new Vector3[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
		{
			waypointspos[i] = waypoints[i].position;
		}
		totalwaypoints = waypointspos.Length;
	}

	public virtual void FixedUpdate()
	{
		for (int i = 0; i < totalcars; i++)
		{
			relativepos = waypointspos[carsnextpos[i]] - carsT[i].position;
			relativerot = Quaternion.LookRotation(relativepos);
			// While stopped, turning is skipped, so each car keeps its heading.
			if (carspeed != 0f)
			{
				carsT[i].rotation = Quaternion.Slerp(carsT[i].rotation, relativerot, Time.deltaTime * 2f);
			}
			carsT[i].position = Vector3.MoveTowards(carsT[i].position, waypointspos[carsnextpos[i]], Time.deltaTime * carspeed);
			// A car moves to the next waypoint once within 1 unit (squared distance 1), and wraps
			// to 0 after the last one.
			if (!(relativepos.sqrMagnitude > 1f))
			{
                carsnextpos[i] = carsnextpos[i] + 1;
            }
            if (carsnextpos[i] >= totalwaypoints)
			{
				carsnextpos[i] = 0;
			}
		}
	}

	public virtual void stopcar()
	{
		carspeed = 0f;
	}

	public virtual IEnumerator movecar()
	{
		yield return new WaitForSeconds(2f);
		carspeed = normalcarspeed;
	}
}
