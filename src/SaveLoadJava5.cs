/*
 * Saves and restores the world position, rotation and parent of a fixed list of transforms as JSON
 * in a per-scene file under the persistent data path. Save records each object's parent as an
 * index into AllParents. Load applies the values back by array index, so both arrays must keep the
 * same order between a save and a load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

[System.Serializable] public class PlayerData{
	public float[] rotx;public float[] roty;public float[] rotz;
	public float[] posx;public float[] posy;public float[] posz;
	public int[] gotparentsequence;
	}
	
[System.Serializable] public class SaveLoadJava5 : MonoBehaviour {
	public Transform[] AllObjects;
	public Transform[] AllParents;

	private int arraylength;
	private string levname;
	
	//for testing only
	public void Update () {
		if(Input.GetKeyUp(KeyCode.A))
			Save();
		else if(Input.GetKeyUp(KeyCode.B))
		Load();
		}
		
  public void Save(){
  arraylength = AllObjects.Length;
  levname = "/"+SceneManager.GetActiveScene().name+".dat";
  PlayerData data = new PlayerData();
  data.rotx = new float[arraylength];
  data.roty = new float[arraylength];
  data.rotz = new float[arraylength];
  data.posx = new float[arraylength];
  data.posy = new float[arraylength];
  data.posz = new float[arraylength];
  data.gotparentsequence= new int[arraylength];
  
  	for(var x=0;x<arraylength;x++)
  	{
	// 99 marks no parent, and also a parent that is not found in AllParents; if a parent appears
	// twice in AllParents, the last index wins.
	data.gotparentsequence[x]=99;
	if(AllObjects[x].parent)
		{
	  	for(var y=0;y<AllParents.Length;y++)
	  		if(AllObjects[x].parent == AllParents[y])
	  			data.gotparentsequence[x]=y;
	  	}
	else if(!AllObjects[x].parent)
		data.gotparentsequence[x]=99;
  	
	data.posx[x] = AllObjects[x].position.x;
  	data.posy[x] = AllObjects[x].position.y;
  	data.posz[x] = AllObjects[x].position.z;
   	
   	data.rotx[x] = AllObjects[x].eulerAngles.x;
  	data.roty[x] = AllObjects[x].eulerAngles.y;
  	data.rotz[x] = AllObjects[x].eulerAngles.z;
  	
  	}
   
  File.WriteAllText(Application.persistentDataPath + levname, JsonUtility.ToJson(data));
  }
   
  public void Load(){
  arraylength = AllObjects.Length;
  levname = "/"+SceneManager.GetActiveScene().name+".dat";
  if (File.Exists (Application.persistentDataPath + levname)) 
    {
    	PlayerData data = null;
    	try
    		{
    		data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + levname));
    		}
    	catch (System.ArgumentException)
    		{
    		data = null;
    		}
    	if(data == null || data.posx == null)
    		return;
    	
    for(var x=0;x<arraylength;x++)
    	{
  		AllObjects[x].position = new Vector3(data.posx[x],data.posy[x],data.posz[x]);
  		AllObjects[x].eulerAngles = new Vector3(data.rotx[x],data.roty[x],data.rotz[x]);
  		
  		// Objects saved with 99 keep whatever parent they have now; assigning a parent keeps the
  		// world pose that was just set.
  		if(data.gotparentsequence[x]!=99)
  			AllObjects[x].parent=AllParents[data.gotparentsequence[x]];
  		}
   }
  }
}
