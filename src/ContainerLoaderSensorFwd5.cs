/*
 * Blocks Crane5's forward travel while a collider is inside this trigger, and plays the hit sound
 * when one enters.
 */
using UnityEngine;

//FOR CONTAINER LOADER TASK
[System.Serializable]
public class ContainerLoaderSensorFwd5 : MonoBehaviour
{
	public Crane5 MainScript;
	
	public AudioSource PlayNow;
	public AudioClip HitSound;
	
	public virtual void OnTriggerEnter (Collider collision)
	{
		if (collision.GetComponent<Collider>())
		{
			MainScript.CanMoveForward = false;
			PlayNow.PlayOneShot(HitSound, 1);
		}
	}
	
	public virtual void OnTriggerExit (Collider collision)
	{
		if (collision.GetComponent<Collider>())
		{
			// This is a plain flag, not a count, so the first exit re-enables forward travel even
			// if another collider is still inside.
			MainScript.CanMoveForward = true;
		}
	}	
}
