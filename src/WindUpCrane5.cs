/*
 * Holding A returns a crane to its rest pose in three chained coroutines: the arm bars retract
 * along local z, then the base's rotation is reset, then the arm holder's rotation. windingup
 * blocks a second run until the last stage ends.
 */
using UnityEngine;
using System.Collections;

public class WindUpCrane5 : MonoBehaviour {

	public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars;
	bool windingup;
	bool windingup1;
	bool windingup2;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.A) && !windingup)
		{
			windingup = true;
			StartCoroutine(windupcrane());
		}

	}
	public IEnumerator windupcrane () {
		// Each bar moves toward -0.05 at 0.1 units per second, and the loop exits once the first
		// bar arrives.
		while(ArmBars[0].localPosition.z != -0.05f)
		{
			for(int i = 0; i < ArmBars.Length; i++)
			{
				float newz = Mathf.MoveTowards(ArmBars[i].localPosition.z,-0.05f,0.1f*Time.deltaTime);
				Vector3 newpos = ArmBars[i].localPosition;
				newpos.z = newz;
				ArmBars[i].localPosition = newpos;
			}
			yield return null;
		}
		StartCoroutine(windupcrane1());
	}
	public IEnumerator windupcrane1 () {
		while(CraneBase.localRotation.y != 0)
		{
			// Steps the quaternion's y component, not an Euler angle, toward 0 by 0.1 per second.
			float newy = Mathf.MoveTowards(CraneBase.localRotation.y,0,0.1f*Time.deltaTime);
			Quaternion newrot = CraneBase.localRotation;
			newrot.y = newy;
			CraneBase.localRotation = newrot;
			yield return null;
		}
		StartCoroutine(windupcrane2());
	}
	public IEnumerator windupcrane2 () {
		while(CraneArmHolder.localRotation.x != 0)
		{
			float newx = Mathf.MoveTowards(CraneArmHolder.localRotation.x,0,0.1f*Time.deltaTime);
			Quaternion newrot = CraneArmHolder.localRotation;
			newrot.x = newx;
			CraneArmHolder.localRotation = newrot;
			yield return null;
		}
		windingup = false;
	}
}
