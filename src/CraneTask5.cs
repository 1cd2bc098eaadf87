/*
 * Runs one crane task. On enable it stores TaskID for the scene, shows the message and pause UI,
 * aims the camera, and unlocks either the single or the multiple crane by clearing StopOperating;
 * a crane truck also stops its car. LastBitDone locks the crane again and hands over or shows
 * LevelCompleteMenu. A crane truck that is not the last task first runs windupcrane, windupcrane1
 * and windupcrane2 in sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
[Serializable]
public class CraneTask5 : MonoBehaviour
{
	#region Public Declarations

	public GameObject LevelCompleteMenu;
	public GameObject ThisTaskPoint;

	public MainCamera5 MainCamScript;

	public GameObject MessageBox;
	public SettingsMenu5 SettingMenuScript;
	public PauseMenuButton5 PauseButtScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	public GameObject PauseButton;
	public GameObject CamScreenFade;

	[Header("Assign All Below In Every Task")]
	public GameObject NextTaskPoint;
	public GameObject Message;
	public int TaskID = 0;
	public bool LastTask = false;
    public Transform CameraTarget;
	public Rigidbody CameraTargetRB;
	public float CameraDistance;
	public GameObject AllControlsObject;

	[Header("Plz Tick/Supply Accordingly Below 6")]
	public bool UsingCraneSingle;
	public CraneSingle5 SingleCraneScript;
	public bool OpenRampsTask;
	public bool CloseRampsTask;
	public Crane5 MultipleCraneScript;
	public GameObject OnBoardTaskCompObj;
	public GameObject TargetProjector;

    [Header("Supply Only If Crane Truck")]
    public bool IsThisCraneTruck;
    public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars;
    public  bool winding;
	#endregion

	#region Unity Methods

	public void OnEnable() 
	{
		CamScreenFade.SetActive(true);
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		MessageBox.SetActive(true);
		Message.SetActive(true);
		PauseButton.SetActive(true);

		SettingMenuScript.ConnectedTask = this.gameObject;
		PauseButtScript.DoSetting(null, Message);
		MainCamScript.changetarget(CameraTarget, CameraTargetRB, CameraDistance, false);

		if(UsingCraneSingle)
		{
			SingleCraneScript.StopOperating = false;

			if(CloseRampsTask)
				SingleCraneScript.GetRot(TaskID);
		}
		else if(!UsingCraneSingle)
			MultipleCraneScript.StopOperating = false;

        if(IsThisCraneTruck)
        {
			// The car comes from CraneBase's grandparent, so CraneBase must sit exactly two levels
			// below the object holding PlayerCar5. Camera touches are cancelled before the crane
			// controls appear.
			PlayerCar5 PlayerCarScript = (PlayerCar5)CraneBase.parent.parent.GetComponent("PlayerCar5");
			PlayerCarScript.StopTheVeichle();
			MainCamScript.CancelAllTouches();
        }
		AllControlsObject.SetActive(true);

		if(OnBoardTaskCompObj)
			OnBoardTaskCompObj.SetActive(true);

			if(TargetProjector)
				TargetProjector.SetActive(true);
	}

	#endregion

	#region Controls

	public void DisableControls() 
	{
		AllControlsObject.SetActive(false);
	}

	public void EnableControls() 
	{
		AllControlsObject.SetActive(true);
	}

	#endregion

	#region Win and Fail

	public void LastBitDone() 
	{
		Message.SetActive(false);
		MainCamScript.target = null;

		if(UsingCraneSingle)
		{
			SingleCraneScript.StopOperating = true;

			// GetRot at start and SetRot at finish are keyed by TaskID, with SetRot offset by two:
			// TaskID 3 passes 5.
			if(OpenRampsTask)
				SingleCraneScript.SetRot(TaskID+2);

			if(OpenRampsTask || CloseRampsTask)
				SingleCraneScript.TouchFinished();
		}
		else if(!UsingCraneSingle)
			MultipleCraneScript.StopOperating = true;

			// These lines and the projector check run for both crane types.
			AllControlsObject.SetActive(false);
			if(TargetProjector)
				TargetProjector.SetActive(false);
		if(!LastTask)
		{
			// A crane truck defers saving and the task-point switch until all three windup stages
			// have finished.
			if(IsThisCraneTruck)
				StartCoroutine(windupcrane());
			else if(!IsThisCraneTruck)
			{
				NextTaskPoint.SetActive(true);
				ObjectsSaveLoad.Save();
				ThisTaskPoint.SetActive(false);
			}
		}
		else if(LastTask)
		{
			LevelCompleteMenu.SetActive(true);
			ObjectsSaveLoad.Save();
			ThisTaskPoint.SetActive(false);
		}
	}

	public IEnumerator windupcrane()
	{
		// MoveTowards never passes its target, so z lands exactly on -0.05 and the equality check
		// ends the loop. At 0.5 units per second, a bar at z 0.45 takes one second. Only
		// ArmBars[0] is tested; the other bars move in step until it arrives.
		while(ArmBars[0].localPosition.z != -0.05f)
		{
			foreach (Transform arm in ArmBars)
			{
				arm.localPosition = new Vector3(arm.localPosition.x, arm.localPosition.y,
				Mathf.MoveTowards(arm.localPosition.z, -0.05f, (0.5f*Time.deltaTime)));
			}
			yield return null;
		}	
		StartCoroutine(windupcrane1());
	}

	public IEnumerator windupcrane1()
	{
		// Moves only the stored y component toward 0 at 0.5 per second and leaves x, z and w
		// untouched; the loop ends when y is exactly 0.
		while(CraneBase.localRotation.y != 0)
		{
			CraneBase.localRotation = new Quaternion(CraneBase.localRotation.x, 
				Mathf.MoveTowards(CraneBase.localRotation.y, 0, (0.5f*Time.deltaTime)),
				CraneBase.localRotation.z, 
				CraneBase.localRotation.w);

			yield return null;
		}	
		StartCoroutine(windupcrane2());

	}


	public IEnumerator windupcrane2()
	{
		// Same approach on CraneArmHolder's x component. Only after this stage does the task save
		// and hand over.
		while(CraneArmHolder.localRotation.x != 0)
		{

			CraneArmHolder.localRotation = new Quaternion(Mathf.MoveTowards(CraneArmHolder.localRotation.x, 0, (0.5f*Time.deltaTime)),
				CraneArmHolder.localRotation.y, 
				CraneArmHolder.localRotation.z, 
				CraneArmHolder.localRotation.w);
			yield return null;
		}	
		ObjectsSaveLoad.Save();
		NextTaskPoint.SetActive(true);
		ThisTaskPoint.SetActive(false);
	}

	#endregion
}
