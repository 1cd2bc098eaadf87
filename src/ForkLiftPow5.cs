/*
 * Blocks a fork lift's negative movement while anything is inside this trigger by toggling
 * CraneSingle5.CanMoveDown on enter and exit.
 */
using UnityEngine;

public class ForkLiftPow5 : MonoBehaviour {

	public CraneSingle5 ForkLiftScript;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter (Collider coll) {
		if(coll.GetComponent<Collider>())
		{
			ForkLiftScript.CanMoveDown = false;
		}
	}
	void OnTriggerExit (Collider coll) {
		if(coll.GetComponent<Collider>())
		{
			ForkLiftScript.CanMoveDown = true;
		}
	}

}
