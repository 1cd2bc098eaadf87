/*
 * Runs a task where the player switches between driving a vehicle and operating a crane on it.
 * Enabling starts in car mode with the switch button shown. Update turns taps on SwitchMachButt
 * into SwitchMachine and taps on NextTaskButt into LastBitDone. SwitchToCar and SwitchToCrane flip
 * UsingCrane, start or stop the car, swap the pedal, steering and crane controls, and retarget the
 * camera. On a crane truck, leaving crane mode first runs three windup stages, and the last one
 * calls SwitchToCar.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
[Serializable]
public class DualMachTask5 : MonoBehaviour
{
	#region Public Declarations

	public GameObject LevelCompleteMenu;
	public GameObject ThisTaskPoint;
	public MainCamera5 MainCamScript;
	public GameObject MiniMap;
	public MiniMap5 MiniMapScript;
	public GameObject PedalsObject;
	public GameObject[] SteerControls;
	/// <summary>
	/// Cached by EnableControls during OnEnable. The switch methods reuse this index without
	/// rereading PlayerPrefs or resending the wheels.
	/// </summary>
	int steerid;
	/// <summary>
	/// Current mode: false means car, true means crane. OnEnable sets up car mode but does not
	/// reset this flag.
	/// </summary>
	bool UsingCrane;
	/// <summary>
	/// Set while the windup chain runs, so repeated switch taps do not start a second chain.
	/// </summary>
	bool winding;
	public GameObject MessageBox;
	public GameObject PauseButton;
	public Camera ControlsCam;
	public GameObject NextTaskButt;
	public Collider NextTaskButtColl;
	public GameObject SwitchMachButt;
	public Collider SwitchMachButtColl;
	public SettingsMenu5 SettingMenuScript;
	public PauseMenuButton5 PauseButtScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	public GameObject CamScreenFade;

	[Header("Supply Only If Crane Truck")]
	public Transform CraneBase;
	public Transform CraneArmHolder;
	public Transform[] ArmBars; 
	[Header("Assign All Below In Every Task")]
	public bool IsThisCraneTruck;
	public GameObject Message;
	public int TaskID = 0;
	public bool LastTask = false;
	public GameObject NextTaskPoint;
	public PauseMenu5 PauseMenuScript;
	public Transform CameraTargetCar;
	public float CameraDistanceCar;
	public GameObject PlayerIcon;
	public Transform MiniMapInCarIconParent;
	public Transform MiniMapInCarIconChild;
	public Transform MiniMapTargetIcon;
	public PlayerCar5 PlayerCarScript;
	public Rigidbody PlayerCarRB;
	public WheelCollider[] WheelsForSteer;
	public bool UsingCraneSingle;
	public CraneSingle5 SingleCraneScript;
	public Crane5 MultipleCraneScript;
	public GameObject CraneControlsObject;
    public Transform CameraTargetCrane;
	public Rigidbody CameraTargetCraneRB;
	public float CameraDistanceCrane;
	public GameObject OnBoardTaskCompObj;

	#endregion

	#region Private Declarations

	TaskCompVeichle5 TaskCompVeichleScript;

	#endregion

	#region Unity Methods

	public void Start() 
	{
		
		StartCoroutine(PlayerCarScript.StartTheVeichle());
	}

	public void Update() 
	{
		// Touches are examined only while either button is visible. A Began-phase tap within 10
		// units of ControlsCam that hits a button collider acts on it once.
		if(SwitchMachButt.activeInHierarchy || NextTaskButt.activeInHierarchy)
		{

			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = ControlsCam.ScreenPointToRay(touch.position);
				RaycastHit rayCastHit = new RaycastHit();
				if(Physics.Raycast(ray, out rayCastHit, 10) && touch.phase == TouchPhase.Began)
				{ 
					if(rayCastHit.collider == NextTaskButtColl)
						LastBitDone();
					else if(rayCastHit.collider == SwitchMachButtColl)
						SwitchMachine();
				}	
			}
		}

	}

	public void OnEnable() 
	{
		CamScreenFade.SetActive(true);
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		MessageBox.SetActive(true);
		Message.SetActive(true);
		PauseButton.SetActive(true);
		SwitchMachButt.SetActive(true);
		EnableControls();
		MiniMap.SetActive(true);

		SettingMenuScript.ConnectedTask = this.gameObject;
		PauseButtScript.DoSetting(PlayerCarScript, Message);

		PlayerIcon.SetActive(true);
		MiniMapInCarIconParent.gameObject.SetActive(true);
		MiniMapInCarIconChild.gameObject.SetActive(true);

		MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTargetCar);
		MainCamScript.changetarget(CameraTargetCar, PlayerCarRB, CameraDistanceCar, false);

		if(OnBoardTaskCompObj)
			OnBoardTaskCompObj.SetActive(true);
	}
	#endregion

	#region Win and Fail

	public void LastBitDone() 
	{
		Message.SetActive(false);
		MainCamScript.target = null;
		SwitchMachButt.SetActive(false);

		// Cleanup follows the current mode. Car mode stops the car and hides the driving UI; crane
		// mode locks whichever crane script is in use. Saving and hiding ThisTaskPoint happen in
		// both cases, with no windup beforehand.
		if(!UsingCrane)
		{
			PlayerCarScript.StopTheVeichle();
			DisableControls();

			MiniMap.SetActive(false);
			PlayerIcon.SetActive(false);
			MiniMapInCarIconChild.gameObject.SetActive(false);
		}
		else if(UsingCrane)
		{
			if(UsingCraneSingle)
				SingleCraneScript.StopOperating = true;
			else if(!UsingCraneSingle)
				MultipleCraneScript.StopOperating = true;

			CraneControlsObject.SetActive(false);
		}
		if(!LastTask)
			NextTaskPoint.SetActive(true);
		else if(LastTask)
		{
			LevelCompleteMenu.SetActive(true);

		}
		ObjectsSaveLoad.Save();
		ThisTaskPoint.SetActive(false);
	}
		
	#endregion

	#region Mech Switching


	public void SwitchMachine() 
	{
		// On a crane truck in crane mode, the switch waits for the windup chain, whose last stage
		// calls SwitchToCar; otherwise the mode flips at once.
		if(UsingCrane && IsThisCraneTruck)
		{
			if(!winding)
				StartCoroutine(windupcrane());
			winding = true;
		}
		else if(UsingCrane)
			SwitchToCar();
		else if(!UsingCrane)
			SwitchToCrane();
	}

	public void SwitchToCar() 
	{
		UsingCrane = false;
		MainCamScript.target = null;

		if(UsingCraneSingle)
			SingleCraneScript.StopOperating = true;
		else if(!UsingCraneSingle)
			MultipleCraneScript.StopOperating = true;

		CraneControlsObject.SetActive(false);

		// StartTheVeichle runs as a coroutine, so starting the car can continue over frames after
		// this method returns.
		StartCoroutine(PlayerCarScript.StartTheVeichle());
		PedalsObject.SetActive(true);
		SteerControls[steerid].SetActive(true);
		MiniMap.SetActive(true);
		MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTargetCar);

		MainCamScript.changetarget(CameraTargetCar, PlayerCarRB, CameraDistanceCar, true);
	}

	public void SwitchToCrane() 
	{
		UsingCrane = true;
		MainCamScript.target = null;
		PlayerCarScript.StopTheVeichle();
		PedalsObject.SetActive(false);
		SteerControls[steerid].SetActive(false);
		MiniMap.SetActive(false);

		if(UsingCraneSingle)
			SingleCraneScript.StopOperating = false;
		else if(!UsingCraneSingle)
			MultipleCraneScript.StopOperating = false;

		CraneControlsObject.SetActive(true);

		MainCamScript.changetarget(CameraTargetCrane, CameraTargetCraneRB, CameraDistanceCrane, true);
	}

	#endregion

	#region Controls


	public void DisableControls() 
	{
		PedalsObject.SetActive(false);
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(false);
	}

	public void EnableControls() 
	{
		PedalsObject.SetActive(true);
		SetSteerObject();
	}	

	public void SetSteerObject() 
	{
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(true);
		SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
	}

	#endregion

	#region Crane Wind Up
	public IEnumerator windupcrane()
	{
		// The same three-stage windup as the crane task, but at 0.1 per second, five times slower:
		// a bar at z 0.45 needs five seconds to reach -0.05.
		while(ArmBars[0].localPosition.z != -0.05f)
		{
			foreach (Transform arm in ArmBars)
			{
				arm.localPosition = new Vector3(arm.localPosition.x, arm.localPosition.y,
					Mathf.MoveTowards(arm.localPosition.z, -0.05f, (0.1f*Time.deltaTime)));
			}

			yield return null;
		}	
		StartCoroutine(windupcrane1());
	}

	public IEnumerator windupcrane1()
	{
		while(CraneBase.localRotation.y != 0)
		{
			CraneBase.localRotation = new Quaternion(CraneBase.localRotation.x, 
				Mathf.MoveTowards(CraneBase.localRotation.y, 0, (0.1f*Time.deltaTime)),
				CraneBase.localRotation.z, 
				CraneBase.localRotation.w);

			yield return null;
		}	
		StartCoroutine(windupcrane2());

	}


	public IEnumerator windupcrane2()
	{
		while(CraneArmHolder.localRotation.x != 0)
		{

			CraneArmHolder.localRotation = new Quaternion(Mathf.MoveTowards(CraneArmHolder.localRotation.x, 0, (0.1f*Time.deltaTime)),
				CraneArmHolder.localRotation.y, 
				CraneArmHolder.localRotation.z, 
				CraneArmHolder.localRotation.w);
			yield return null;
		}	
		// Clearing winding before SwitchToCar lets a later return to crane mode and back start a
		// fresh windup.
		winding = false;
		SwitchToCar();

	}
	#endregion
}
