/*
 * A button that, when touched, plays its animation and then opens the mode menu picked by this
 * object's tag, and hides itself. Each time it is enabled, it restarts the player's vehicle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ModeMenuButton5 : MonoBehaviour
{
	public PlayerCar5 PlayerCarScript;

	public GameObject[] AllModeMenus;

	public Collider ThisCollider;

	public Animation ThisAnimation;

	public Camera ControlsCam;

	private string ItsTag;

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hitInfo = default(RaycastHit);
			if (Physics.Raycast(ray, out hitInfo, 10f) && touch.phase == TouchPhase.Began && hitInfo.collider == ThisCollider)
			{
				StartCoroutine(DoWork());
			}
		}
	}

	private IEnumerator DoWork()
	{
		ThisAnimation.Play();
		yield return new WaitForSeconds(ThisAnimation.clip.length);
		// The tag is read as an index, so a tag of "2" opens AllModeMenus[2]. A tag that is not a
		// number makes int.Parse throw.
		AllModeMenus[int.Parse(gameObject.tag)].SetActive(true);
		gameObject.SetActive(false);
	}

	public virtual void OnEnable()
	{
		StartCoroutine(PlayerCarScript.StartTheVeichle());
	}
}
