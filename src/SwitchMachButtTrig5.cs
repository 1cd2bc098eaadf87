/*
 * Shows SwitchMachineButt while a collider tagged switchmachine is inside this trigger, and hides
 * it when that collider leaves.
 */
using UnityEngine;

[System.Serializable] public class SwitchMachButtTrig5 : MonoBehaviour {
public GameObject SwitchMachineButt;
	public void OnTriggerEnter(Collider collision){
	if(collision.gameObject.tag=="switchmachine")
		SwitchMachineButt.SetActive(true);
	}
	
	public void OnTriggerExit(Collider collision){
	if(collision.gameObject.tag=="switchmachine")
		SwitchMachineButt.SetActive(false);
	}
	
}
