/*
 * Each physics step aims the hydraulic holder at an anchor transform and places the shaft on that
 * anchor.
 */
using UnityEngine;

public class Hydraulics5 : MonoBehaviour {

	public Transform HydraulicHolder;
	public Transform HydraulicShaft;
	public Transform HydraulicShaftPosObj;

	Vector3 holdpos;

	void Start () {
		holdpos = HydraulicHolder.position;
	}

	void FixedUpdate () {
		
		HydraulicHolder.LookAt(HydraulicShaftPosObj);
		HydraulicShaft.position = HydraulicShaftPosObj.position;
	}
}
