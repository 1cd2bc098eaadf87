/*
 * Relays this object's physics contacts to WayPoints5, so a collision halts every car it drives
 * and a separation restores their speed after movecar's delay.
 */
using System;
using UnityEngine;

[Serializable]
public class AICarCollision5 : MonoBehaviour
{
	public WayPoints5 mainscript;

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider)
		{
			mainscript.stopcar();
		}
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		if (collision.collider)
		{
			StartCoroutine(mainscript.movecar());
		}
	}
}
