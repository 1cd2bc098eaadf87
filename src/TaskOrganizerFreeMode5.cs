/*
 * Sets up the free-roam level. On load it restores the player car's saved pose unless a restart
 * was flagged, then shows the tutorial on the level's first visit or starts play at once. Starting
 * play configures the pause menu, turns on the pedals and the steering control chosen in
 * PlayerPrefs, and starts the car's coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//FOR VEICHLE RECOVERY
[System.Serializable]
public class TaskOrganizerFreeMode5 : MonoBehaviour
{
	public GameObject Tutorialmenu;
	
	public Transform PlayerCar;
	public PlayerCar5 PlayerCarScript;
	
	public PauseMenuButton5 PauseMenuButtScript;
	
	private string LevelName;
	
	private Vector3 CarPos;
	private Vector3 CarRot;
	
	public GameObject PedalsObject;
	public GameObject[] SteerControls;
	private int steerid;
	public WheelCollider[] WheelsForSteer;
	private int MaxSteerAngle = 30;

	public virtual void Awake ()
	{
		LevelName = SceneManager.GetActiveScene().name;
		//FOR EACH VIEW OR TAKE A PICTURE RESTART
		if (PlayerPrefs.GetInt("Restart", 0) == 0)
		{
			GetPosAndRot();
		}
		else if (PlayerPrefs.GetInt("Restart", 0) == 1)
		{
			// A restart flag of 1 skips the restore once and is cleared, so the next load restores
			// the saved pose again.
			PlayerPrefs.SetInt("Restart", 0);
		}
	}
	
	public virtual void Start ()
	{
		if (!PlayerPrefs.HasKey(LevelName + "DoneOnce"))
		{
			// The key is written before the tutorial appears, so later loads of this level go
			// straight to StartTheGame.
			PlayerPrefs.SetInt(LevelName + "DoneOnce", 1);
			Tutorialmenu.SetActive(true);
		}
		else if (PlayerPrefs.HasKey(LevelName + "DoneOnce"))
		{
			StartTheGame();
		}		
	}
	
	public virtual void DisableControls ()
	{
		PedalsObject.SetActive(false);
		steerid = PlayerPrefs.GetInt("SteerID", 0);
		SteerControls[steerid].SetActive(false);
	}
	
	public virtual void EnableControls ()
	{
		PedalsObject.SetActive(true);
		SetSteerObject();
	}
	
	public virtual void SetSteerObject ()
	{
		steerid = PlayerPrefs.GetInt("SteerID", 0);//STEER TYPE
		// The steer limit of 30 reaches the control as the first wheel's tag string, alongside the
		// wheel array sent through SendMessage.
		WheelsForSteer[0].gameObject.tag = MaxSteerAngle.ToString();		
		SteerControls[steerid].SetActive(true);
		SteerControls[steerid].SendMessage("changewheel", WheelsForSteer);
	}
	
	private void GetPosAndRot ()
	{
		//GETTING SAVED POS AND ROTATION
		CarPos.x = PlayerPrefs.GetFloat(LevelName + "PosX", 59);
		CarPos.y = PlayerPrefs.GetFloat(LevelName + "PosY", -2.5f);
		CarPos.z = PlayerPrefs.GetFloat(LevelName + "PosZ", -118);
		// The defaults apply when nothing is saved for this level; position is set locally, and
		// rotation in world space.
		this.PlayerCar.localPosition = CarPos;
		
		CarRot.x = PlayerPrefs.GetFloat(LevelName + "RotX", 0);
		CarRot.y = PlayerPrefs.GetFloat(LevelName + "RotY", 180);
		CarRot.z = PlayerPrefs.GetFloat(LevelName + "RotZ", 0);
		this.PlayerCar.rotation = Quaternion.Euler(CarRot);
	}
	
	public virtual void StartTheGame ()
	{
		PauseMenuButtScript.DoSetting(PlayerCarScript, null);
		EnableControls();
		StartCoroutine(PlayerCarScript.StartTheVeichle());
	}		
}
