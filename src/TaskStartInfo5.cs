/*
 * Hides ThisGameObject when a touch begins on ThisCollider, found by a raycast of up to 10 units
 * from ControlsCam.
 */
using UnityEngine;

[System.Serializable]
public class TaskStartInfo5 : MonoBehaviour
{
	public GameObject ThisGameObject;
	
	public Collider ThisCollider;
	
	public Camera ControlsCam;
	
	//FOR TOUCH
	public virtual void Update ()
	{
		for (int i=0; i < Input.touchCount; i++) 
		{			
			Touch touch = Input.GetTouch (i);
			Ray ShootRay = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ShootRay, out hit, 10))
			{
				//FOR START TOUCH
				if (touch.phase == TouchPhase.Began)
				{
					if (hit.collider == ThisCollider)
					{
						// Nothing here turns it back on, so one tap dismisses it.
						this.ThisGameObject.SetActive(false);
					}
				}
			}
		}	
	}	
}
