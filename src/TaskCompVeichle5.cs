/*
 * Waits until NeedCollisions colliders tagged carposcheck are inside this trigger. It then either
 * shows a switch button or runs DoWork, which swaps the real vehicle back to the fake one and
 * sends LastBitDone to ConnectedTaskObj.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class TaskCompVeichle5 : MonoBehaviour {


public bool UsingSwitchTaskButton;
public GameObject SwitchTaskButt;
public int NeedCollisions = 4;
private int CollisionCount;
public GameObject ConnectedTaskObj;
public GameObject MessageBox,Message;
public bool NeedRealVeichle;
public GameObject FakeVeichle,Realveichle;
public Transform FinalVeichle;
//give Combined Forklift bw

	public void Start(){
	// The real vehicle is detached and shown while the hidden fake rides along as its child;
	// DoWork reverses this pairing.
	if(NeedRealVeichle)
		{
		Realveichle.transform.parent=null;
		Realveichle.SetActive(true);
		FakeVeichle.SetActive(false);
		FakeVeichle.transform.parent=Realveichle.transform;
		}
	}
	
	public void OnTriggerEnter(Collider coll){
	if(coll.gameObject.tag=="carposcheck")
		{
		CollisionCount++;
		// Completion fires only when the count rises to exactly NeedCollisions, so leaving and
		// entering again fires it again.
		if(CollisionCount==NeedCollisions)
			AllDone();
		}
	}
	
	public void OnTriggerExit(Collider coll){
	if(coll.gameObject.tag=="carposcheck")
		{
		CollisionCount--;
		if(UsingSwitchTaskButton)
			SwitchTaskButt.SetActive(false);
		}
	}
		
	private void AllDone(){
	if(UsingSwitchTaskButton)
		SwitchTaskButt.SetActive(true);
	else if(!UsingSwitchTaskButton)
		StartCoroutine(DoWork());
	}
	
	public IEnumerator DoWork () {
	 if(NeedRealVeichle)
	  {
	  FakeVeichle.transform.parent=null;
	  FakeVeichle.SetActive(true);
	  Realveichle.SetActive(false);
	  Realveichle.transform.parent=FakeVeichle.transform;
	  
	 if(FinalVeichle)
	FakeVeichle.transform.parent=FinalVeichle;
	  }
	  if(MessageBox && Message)
		{
		MessageBox.SetActive(true);
		Message.SetActive(true);
		yield return new WaitForSeconds(2);
		MessageBox.SetActive(false);
		Message.SetActive(false);
		}
		
	  ConnectedTaskObj.SendMessage("LastBitDone");
	}
}
