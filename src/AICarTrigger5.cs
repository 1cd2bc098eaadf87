/*
 * Stops the WayPoints5 cars while any collider not tagged pavement stays in this trigger, and
 * restarts them after it leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class AICarTrigger5 : MonoBehaviour
{
	public WayPoints5 mainscript;

	public virtual void OnTriggerStay(Collider collision)
	{
		// This runs on every physics step, so the speed is forced back to zero even if an earlier
		// movecar finishes meanwhile.
		if (collision.gameObject.tag != "pavement")
		{
			mainscript.stopcar();
		}
	}

	public virtual void OnTriggerExit(Collider collision)
	{
		if (collision.gameObject.tag != "pavement")
		{
			StartCoroutine(mainscript.movecar());
		}
	}
}
