/*
 * Reveals this object's children one at a time as EnableGuideMarkBox is called; with
 * TotalCountNeeded 3, children 0 to 2 appear in turn and the third call sends LastBitDone to
 * ConnectedTask.
 */
using UnityEngine;

[System.Serializable] public class TaskCompObjects5 : MonoBehaviour {

//Required In Inspector
private int OverAllCount;
public int TotalCountNeeded;
public GameObject ConnectedTask;
	private Transform ThisObject;
	
	public void Start(){
	ThisObject=transform;
	ThisObject.GetChild(OverAllCount).gameObject.SetActive(true);
	}
	
	public void EnableGuideMarkBox(){
	OverAllCount++;
	if(OverAllCount>=TotalCountNeeded)
		ConnectedTask.SendMessage("LastBitDone");
	else if(OverAllCount<TotalCountNeeded)
		ThisObject.GetChild(OverAllCount).gameObject.SetActive(true);
	}
}
