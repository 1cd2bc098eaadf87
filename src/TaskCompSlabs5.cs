/*
 * Counts objects tagged liftobject that reach this trigger and finishes a task once
 * TotalCountNeeded of them are placed. Start gives every object in AllObjects a Rigidbody set up
 * for either slab or forklift mode. Trigger entries and exits move the counts, OneObjectPlaced
 * records a placement, and AllDone parents the objects, removes their physics and sends
 * LastBitDone to ConnectedTaskObj.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class TaskCompSlabs5 : MonoBehaviour {
public GameObject ConnectedTaskObj;
public int TotalCountNeeded;
private int Count;
private int CurrentTotalObjects;
public GameObject MessageBox,Message;
public GameObject[] AllObjects;
public Transform FinalParent;
public Rigidbody VeichleToKinematic;
public bool NeedKRBInStart;
public TextMesh SlabsCounterText;
public Transform[] SlabsInUse;
public Collider[] AllSlabsColl;
public bool TaskCanFinish=true;
private int ArraysLength;
private Rigidbody[] objRBs;
private BrokenSlab5[] SlabScripts;
private Transform[] AllObjectsT;

[Header("if forklift then supply below and above 3 as well")]
//for forklift only
public bool LifterObjects;
public GameObject[] AllGuideMarks;

	public void Start(){
	ArraysLength=AllObjects.Length;
	objRBs = new Rigidbody[ArraysLength];
	// Replaces any inspector-assigned colliders with the ones found on AllObjects, in the same
	// order.
	AllSlabsColl =  new Collider[ArraysLength];
	if(NeedKRBInStart)
		SlabScripts = new BrokenSlab5[ArraysLength];
	AllObjectsT = new Transform[ArraysLength];
	for(var x=0;x<ArraysLength;x++)
		{
		AllObjects[x].AddComponent(typeof(Rigidbody));
		AllObjectsT[x]=AllObjects[x].transform;
		AllSlabsColl[x]=AllObjects[x].GetComponent<Collider>();
		objRBs[x]=(Rigidbody)AllObjects[x].GetComponent(typeof(Rigidbody));
		// Forklift mode uses a lighter, damped body and shows the matching guide mark, so
		// AllGuideMarks needs at least as many entries as AllObjects.
		if(LifterObjects)
			{
			AllGuideMarks[x].SetActive(true);
			objRBs[x].mass=30;
			objRBs[x].drag=1;
			objRBs[x].angularDrag=1;
			}
		else if(!LifterObjects)
			{
			AllSlabsColl[x].enabled=true;
			objRBs[x].mass=50f;
			objRBs[x].drag=0f;
			objRBs[x].angularDrag=0.05f;
			// Slabs start kinematic, so physics does not move them, and their BrokenSlab5 scripts
			// are switched on.
			if(NeedKRBInStart)
				{
				objRBs[x].isKinematic=true;
				SlabScripts[x]=AllObjects[x].GetComponent<BrokenSlab5>();
				SlabScripts[x].enabled=true;
				}
			}
		}
		
		if(SlabsCounterText)
			{
			SlabsCounterText.gameObject.SetActive(true);
			SlabsCounterText.text = CurrentTotalObjects+"/"+TotalCountNeeded;
			}
		
		if(VeichleToKinematic)
			VeichleToKinematic.isKinematic=true;//dont hit forklift to start if just have to raise small objects
	}
	
	public void OnTriggerEnter(Collider coll){
	if(coll.gameObject.tag=="liftobject")
	if(!LifterObjects)
		{
		Count++;
		StartCoroutine(OneObjectPlaced(coll.gameObject));
		}
	else if(LifterObjects)
		{
		Count++;
		// Count must reach exactly 4; OneObjectPlaced resets it to 0, so the next object starts
		// counting afresh.
		if(Count==4)//16 numbers of guide marks in forklift, so 4 val is added per one object so 4X4 = 16
			StartCoroutine(OneObjectPlaced(coll.gameObject));	
		}
	}
	
	public void OnTriggerExit(Collider coll){
	if(coll.gameObject.tag=="liftobject")
		{
		Count--;
		// Count drops on every exit, but the placed total drops only for a slab already recorded
		// in SlabsInUse.
		if(!LifterObjects && System.Array.IndexOf(SlabsInUse,coll.transform)>=0)
			{
			SlabsInUse = System.Array.FindAll(SlabsInUse,s => s!=coll.transform);
			CurrentTotalObjects--;
			if(SlabsCounterText)
				SlabsCounterText.text = CurrentTotalObjects+" / "+TotalCountNeeded;
			}
		}
	}

  /// <summary>
  /// The total is compared only after the 2-second message, so an object that leaves during that
  /// wait lowers the total first.
  /// </summary>
  private IEnumerator OneObjectPlaced(GameObject collidingobject) {
  CurrentTotalObjects++;
  if(!LifterObjects)
  	AddObjectToArray(collidingobject.transform,CurrentTotalObjects);
  else if(LifterObjects)
  	{
  	Count=0;
	collidingobject.SetActive(false);
  	}
  if(MessageBox && Message)
	{
	MessageBox.SetActive(true);
	Message.SetActive(true);
	yield return new WaitForSeconds(2);
	MessageBox.SetActive(false);
	Message.SetActive(false);
	}
  if(CurrentTotalObjects==TotalCountNeeded)
  AllDone();
  }

	private void AllDone(){
	// When finishing is blocked, WaitToFinishTask checks TaskCanFinish every frame and calls
	// AllDone again once it turns true.
	if(!TaskCanFinish)
		StartCoroutine(WaitToFinishTask());
	
	else
	  {
	  
	  if(FinalParent)
	  	if(LifterObjects)
		  	for(int x=0, t = AllObjectsT.Length; x<t;x++)
		  		AllObjectsT[x].parent=FinalParent;
	  	else if(!LifterObjects)
	  		{
			  for(int x=0, t = SlabsInUse.Length; x<t;x++)
		  		SlabsInUse[x].parent=FinalParent;
	  	
	  		for(int x=0, t = AllSlabsColl.Length; x<t;x++)
	  			AllSlabsColl[x].enabled=false;
	  		}
	  		
	  		if(NeedKRBInStart)
	  		for(int x=0,t = SlabScripts.Length;x<t;x++)
	  			SlabScripts[x].enabled=false;
		
	  // Destroys the Rigidbodies added in Start, so the placed objects no longer take part in
	  // physics.
	  for(int x=0, t = objRBs.Length; x<t;x++)
		Destroy(objRBs[x]);
	  
	  if(SlabsCounterText)
		SlabsCounterText.gameObject.SetActive(false);
		
		if(VeichleToKinematic)
			VeichleToKinematic.isKinematic=false;//dont hit forklift to start if just have to raise small objects
	  
	  ConnectedTaskObj.SendMessage("LastBitDone");
	  }
	}
	
	/// <summary>
	/// Grows SlabsInUse to newarraysize and puts the object last; with two slabs recorded, a third
	/// placement passes 3 and lands at index 2, which relies on newarraysize being one more than
	/// the current length.
	/// </summary>
	public void AddObjectToArray(Transform @object, int newarraysize){
	var OldArray = SlabsInUse ;
	SlabsInUse = new Transform[newarraysize];
	for(var i=0; i<OldArray.Length; i++)
		SlabsInUse [i] = OldArray [i];
	SlabsInUse [newarraysize-1] = @object;
	if(SlabsCounterText)
		SlabsCounterText.text = CurrentTotalObjects+" / "+TotalCountNeeded;
	}
	
	public IEnumerator WaitToFinishTask () {
		while(!TaskCanFinish)
		yield return null;
		AllDone();
	}
}
