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
		while(ArmBars[0].localPosition.z != -0.05f)
		{
			for(int i = 0; i < ArmBars.Length; i++)
			{
				float newed = Mathf.MoveTowards(ArmBars[i].localPosition.z,-0.05f,0.1f*Time.deltaTime);
				Vector3 newss = ArmBars[i].localPosition;
				newss.z = newed;
				ArmBars[i].localPosition = newss;
			}
			yield return null;
		}
		StartCoroutine(windupcrane1());
	}
	public IEnumerator windupcrane1 () {
		while(CraneBase.localRotation.y != 0)
		{
			float newed = Mathf.MoveTowards(CraneBase.localRotation.y,0,0.1f*Time.deltaTime);
			Quaternion newss = CraneBase.localRotation;
			newss.y = newed;
			CraneBase.localRotation = newss;
			yield return null;
		}
		StartCoroutine(windupcrane2());
	}
	public IEnumerator windupcrane2 () {
		while(CraneArmHolder.localRotation.x != 0)
		{
			float newed = Mathf.MoveTowards(CraneArmHolder.localRotation.x,0,0.1f*Time.deltaTime);
			Quaternion newss = CraneArmHolder.localRotation;
			newss.x = newed;
			CraneArmHolder.localRotation = newss;
			yield return null;
		}
		windingup = false;
	}
}
