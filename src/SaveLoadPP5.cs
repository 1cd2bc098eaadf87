/*
 * Writes the world position and Euler rotation of each object in AllObjects to PlayerPrefs, one
 * float per axis.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable] public class SaveLoadPP5 : MonoBehaviour {

public Transform[] AllObjects;
public Transform[] AllParents;
public Rigidbody[] JointConnBody;
//assign all above from inspector

Vector3 ObjectPos;
Vector3 ObjectRot;
private int Arraylength;
private string LevelName;

	public void Awake(){
	Arraylength = AllObjects.Length;
	// Keys combine this prefix, the object index and an axis tag, so build index 2 and object 3
	// give "L2O3PX"; Awake must run before Save.
	LevelName = "L"+SceneManager.GetActiveScene().buildIndex+"O";
	}
	
	
	public void Save(){
	for(var x=0;x<Arraylength;x++)
		{
		ObjectPos = AllObjects[x].position;
		PlayerPrefs.SetFloat(LevelName+x+"PX",ObjectPos.x);
		PlayerPrefs.SetFloat(LevelName+x+"PY",ObjectPos.y);
		PlayerPrefs.SetFloat(LevelName+x+"PZ",ObjectPos.z);
		ObjectRot = AllObjects[x].rotation.eulerAngles;
		PlayerPrefs.SetFloat(LevelName+x+"RX",ObjectRot.x);
		PlayerPrefs.SetFloat(LevelName+x+"RY",ObjectRot.y);
		PlayerPrefs.SetFloat(LevelName+x+"RZ",ObjectRot.z);
		}
	PlayerPrefs.Save();
	}	
}
