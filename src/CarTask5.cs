/*
 * Runs one driving task. When enabled, it stores TaskID under the active scene's name in
 * PlayerPrefs, shows the message, pause and minimap UI, turns on the pedals and the saved steering
 * control, and points the camera at CameraTarget. Start starts the player car. While NextTaskButt
 * is visible, Update turns a tap on it into TaskCompVeichleScript.DoWork. LastBitDone tears the UI
 * and controls down, then either saves and activates NextTaskPoint or, on the last task, shows
 * LevelCompleteMenu.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
[Serializable]
public class CarTask5 : MonoBehaviour
{
	#region Public Declarations

	public GameObject ThisTaskPoint;
	public GameObject MiniMap;
	public GameObject LevelCompleteMenu;
	public GameObject PedalsObject;
	public GameObject[] SteerControls;
	/// <summary>
	/// Index into SteerControls, read from the PlayerPrefs key SteerID with a default of 0. The
	/// stored value must lie inside the array, or every lookup throws.
	/// </summary>
	int steerid;
	public MiniMap5 MiniMapScript;
	public MainCamera5 MainCamScript;
	public Camera ControlsCam;
	public GameObject NextTaskButt;
	public Collider NextTaskButtColl;
	public GameObject MessageBox;
	public GameObject PauseButton;
	public SettingsMenu5 SettingMenuScript;
	public PauseMenuButton5 PauseButtScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	public TaskCompVeichle5 TaskCompScript;
	public GameObject CamScreenFade;


	[Header("Assign All Below In Every Task")]
	public GameObject Message;
	public int TaskID = 0;
	public bool LastTask = false;
	public GameObject NextTaskPoint;
	public WheelCollider[] WheelsForSteer;
	public PlayerCar5 PlayerCarScript;
	public GameObject PlayerIcon;
	public Transform MiniMapInCarIconParent;
	public Transform MiniMapInCarIconChild;
	public Transform MiniMapTargetIcon;
	public Transform CameraTarget;
	public float CameraDistance;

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
		if(NextTaskButt.activeInHierarchy)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = ControlsCam.ScreenPointToRay(touch.position);
				RaycastHit rayCastHit = new RaycastHit();
				// Each touch is cast from ControlsCam up to 10 units away. Only a touch in its
				// Began phase counts, so a held finger fires once and not on every frame.
				if((Physics.Raycast(ray, out rayCastHit, 10)) && (touch.phase == TouchPhase.Began))
				{ 
					if(rayCastHit.collider == NextTaskButtColl)
					{
						StartCoroutine(TaskCompVeichleScript.DoWork());
					}
				}
			}
		}

	}


	public void OnEnable() 
	{
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		// Found by child name on each enable. Update depends on this reference, which is filled
		// before the first Update because OnEnable runs first.
		TaskCompVeichleScript = (TaskCompVeichle5)transform.Find("TaskComVehicle").GetComponent("TaskCompVeichle5");
		MessageBox.SetActive(true);
		Message.SetActive(true);
		PauseButton.SetActive(true);

		EnableControls();

		SettingMenuScript.ConnectedTask = this.gameObject;
		PauseButtScript.DoSetting(PlayerCarScript, Message);

		PlayerIcon.SetActive(true);
		MiniMapInCarIconParent.gameObject.SetActive(true);
		MiniMapInCarIconChild.gameObject.SetActive(true);

		MiniMapScript.EnableAll(MiniMapInCarIconParent, MiniMapInCarIconChild, MiniMapTargetIcon, CameraTarget);
		MiniMap.SetActive(true);
		MainCamScript.changetarget(CameraTarget, CameraTarget.gameObject.GetComponent<Rigidbody>(), CameraDistance, false);
		CamScreenFade.SetActive(true);
	}

	#endregion

	#region Win and Fail

	public void LastBitDone() 
	{
		MiniMap.SetActive(false);
		PlayerIcon.SetActive(false);
		MiniMapInCarIconChild.gameObject.SetActive(false);
		MainCamScript.target = null;
		PlayerCarScript.StopTheVeichle();
		DisableControls();
		Message.SetActive(false);

		if(NextTaskButt)
			NextTaskButt.SetActive(false);

		// Only a non-last task saves and hands over to the next point; the last task just shows
		// LevelCompleteMenu.
		if(!LastTask)
		{
			ObjectsSaveLoad.Save();
			NextTaskPoint.SetActive(true);
			ThisTaskPoint.SetActive(false);
		}
		else if(LastTask)
		{
			LevelCompleteMenu.SetActive(true);
		}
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
		// SendMessage passes the steering wheels to the chosen steering object, which is expected
		// to have a changewheel method that takes the WheelCollider array.
		SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
	}

	#endregion
}
