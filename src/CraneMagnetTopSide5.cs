/*
 * Plays the hit sound once on every physics collision that reports a collider.
 */
using UnityEngine;

[System.Serializable]
public class CraneMagnetTopSide5 : MonoBehaviour
{
	public AudioSource PlayNow;
	public AudioClip HitSound;
	
	public virtual void OnCollisionEnter (Collision collision)
	{
		if (collision.collider)
		{
			PlayNow.PlayOneShot(HitSound, 1);
		}
	}
}
