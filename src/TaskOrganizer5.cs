/*
 * Decides at scene start where play resumes, using the task index saved under the scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable] public class TaskOrganizer5 : MonoBehaviour {

public GameObject StartMenu;
public StartMenu5 StartMenuScript;
public SaveLoadJava5 ObjectsSaveLoad;
public GameObject[] AllTasks;

private int taskID;
private string LevelName;

[Header("Main Cam Script & Target Of Task 0, Assign Below")]
public MainCamera5 MainCamScript;
public Transform MainCamTarget;
	
	public void Start(){
	LevelName = SceneManager.GetActiveScene().name;
	taskID = PlayerPrefs.GetInt(LevelName,0);
	
	
	
	// A value of 0 opens the start menu on task 0; any other value restores saved object poses
	// through SaveLoadJava5 and activates that task directly.
	if(taskID==20||taskID==0)
		{
		PlayerPrefs.SetInt(LevelName,0);//starts from task 0 if player has cleared all tasks
		taskID=0;
		StartMenu.SetActive(true);
		StartMenuScript.TaskToOpen = AllTasks[taskID];
		
		}
	else
		{
		ObjectsSaveLoad.Load();
		AllTasks[taskID].SetActive(true);
		}
	}
}
