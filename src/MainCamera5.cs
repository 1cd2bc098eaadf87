/*
 * Orbits a follow camera around a target vehicle. Update turns one-finger drags into yaw and pitch
 * and two-finger pinches into distance, and FixedUpdate eases the camera toward that orbit and
 * looks at the target. The static flags let control scripts such as CraneSingle5 claim touches so
 * they don't also move the camera. When the target moves faster than 5 units per second along its
 * local z, the camera switches to the side it moves away from and yaw snaps to its heading.
 */
using UnityEngine;

public class MainCamera5 : MonoBehaviour 
{
	public bool FreeMode;
	public Rigidbody targetRB;
	public Transform target;
	public Camera ControlsCam;
	public Transform maincamT;
	int MinPinchZoomDist = 4;
	int MaxPinchZoomDist = 10;
	float x = 0.0f;
	float y = 30f;
	float prevDist;
	float curDist;
	float distance = 4;

	Quaternion wantedrot;
	Vector3 wantedpos;
	/// <summary>
	/// Camera offset in orbit space; a negative z puts the camera behind the target and a positive
	/// z puts it ahead.
	/// </summary>
	Vector3 dirvector;

	[System.NonSerialized]public static bool minimapfing;
	[System.NonSerialized]public static bool steertouched;
	[System.NonSerialized]public static bool pedaltouched;
	[System.NonSerialized]public static bool menuopen;

	void OnEnable()
	{
		if(FreeMode)
			changetarget(target,targetRB,4,false);
	}
	void Update () 
	{
		if(!target || minimapfing || menuopen)
		{
			return;
		}
		if(!steertouched && !pedaltouched)
		{
			if(Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				x += touch.deltaPosition.x * 15 * Time.deltaTime;

				// Pitch range depends on the side: behind the target y stays in 0..85, ahead it
				// stays in -85..0, with the drag sign inverted to match.
				if(dirvector.z < 0)
				{
					y -= touch.deltaPosition.y*15 * Time.deltaTime; 
					y = Mathf.Clamp(y,0,85);

				}
				else if(dirvector.z > 0)
				{
					y += touch.deltaPosition.y*15 * Time.deltaTime; 
					y = Mathf.Clamp(y,-85,0);
				}
			}else if(Input.touchCount == 2)
			{
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);
				
				curDist = Vector2.Distance(touch1.position, touch2.position);

				// Spreading the fingers moves z toward zero and zooms in, within
				// MinPinchZoomDist..MaxPinchZoomDist on either side.
				if(dirvector.z < 0)
				{
					if(curDist > prevDist)
					{
						dirvector.z = dirvector.z + Time.deltaTime * 15;
					}else if(curDist < prevDist)
					{
						dirvector.z = dirvector.z - Time.deltaTime * 15;
					}
					dirvector.z = Mathf.Clamp(dirvector.z,-MaxPinchZoomDist,-MinPinchZoomDist);
				}else if(dirvector.z > 0)
				{
					if(curDist > prevDist)
					{
						dirvector.z = dirvector.z - Time.deltaTime * 15;
					}else if(curDist < prevDist)
					{
						dirvector.z = dirvector.z + Time.deltaTime * 15;
					}
					dirvector.z = Mathf.Clamp(dirvector.z,MinPinchZoomDist,MaxPinchZoomDist);
				}
				prevDist = curDist;
			}
		}
	}
	void FixedUpdate () 
	{
		if(!target)
		{
			return;
		}
		Vector3 localVelocity = target.InverseTransformDirection(targetRB.velocity);
		if(localVelocity.z >= 5 || localVelocity.z <= -5)
		{
			float oldy = 0f;
			if(localVelocity.z >= 5)
			{
				if(dirvector.z > 0)
				{
					// Flipping z moves the camera to the other side, and y is negated to mirror
					// the view, so a pitch of 30 becomes -30.
					dirvector.z = dirvector.z * -1;
					oldy = y;
					y = Mathf.Clamp(y,-oldy,-oldy);
				}
				
			}else if(localVelocity.z <= -5)
			{
				if(dirvector.z < 0)
				{
					dirvector.z = dirvector.z * -1;
					oldy = y;
					y = Mathf.Clamp(y,-oldy,-oldy);
				}
			}

			x = target.eulerAngles.y;
		}
		
		wantedrot = Quaternion.Euler(y, x, 0);
		wantedpos = wantedrot * dirvector + target.position;

		maincamT.rotation = Quaternion.Slerp(maincamT.rotation, wantedrot, 5 * Time.deltaTime);
		maincamT.position = Vector3.Slerp(maincamT.position,wantedpos, 5 * Time.deltaTime);
		maincamT.LookAt(target);
	}

	public void changetarget(Transform newtarget,Rigidbody newrigidbody,float newdistance,bool fromdualmach)
	{
		targetRB = newrigidbody;
		target = newtarget;
		distance = newdistance;
		// Zoom limits come from the distance, so 4 gives a range of 2..14.
		MinPinchZoomDist = (int)(distance/2);
		MaxPinchZoomDist = (int)(distance+10);

		if(!fromdualmach)
		{
			x = target.eulerAngles.y;
			y = 30;
		}

		dirvector = new Vector3 (0, 0, -distance);
		// Clears any touch claims so the camera is free to orbit the new target.
		CancelAllTouches();
	}
	public void CancelAllTouches()
	{
		minimapfing = false;
		steertouched = false;
		pedaltouched = false;
		menuopen = false;
	}
}
