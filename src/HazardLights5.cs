/*
 * Blinks IndicatorsObject endlessly: a coroutine started in Start shows it, then hides it, for
 * TimeInterval seconds each, giving a 1.4 second cycle.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class HazardLights5 : MonoBehaviour
{
	public GameObject IndicatorsObject;
	float TimeInterval;
    
    public HazardLights5 ()
    {
        TimeInterval = 0.7f;
    }

    public virtual void Start()
    {
        StartCoroutine(OnAndOff());
    }

	public virtual IEnumerator OnAndOff()
	{
		// Runs until the coroutine is stopped or the object is deactivated or destroyed.
		while (true)
		{
			IndicatorsObject.SetActive(true);
			yield return new WaitForSeconds(TimeInterval);
			IndicatorsObject.SetActive(false);
			yield return new WaitForSeconds(TimeInterval);
		}
	}
}
