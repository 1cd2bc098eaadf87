/*
 * Runs one vehicle recovery step. While the player holds an on-screen button, a rope scales along
 * z, the vehicle is pushed forward (Loading) or backward (Unloading), and its visual wheels spin.
 * Start records this task in PlayerPrefs, brakes the wheels, shows the message and points the
 * camera at the vehicle. LastBitDone saves and hands over to the next task point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//THIS IS THE TASK POINT ACTUAL SCRIPT FOR VEHICLE RECOVERY
[System.Serializable]
public class VeichleRecoveryTask : MonoBehaviour
{
	public int TaskID;
	public GameObject MessageBox;
	public GameObject Message;	
	public GameObject NextTaskPoint;
	public GameObject ThisTaskPoint;
	public GameObject CamScreenFade;
	public Transform Rope;
	private float RopeSpeed = 5;
	
	public AudioSource NowPlay;
	
	public Camera ControlsCam;
	
	public MainCamera5 MainCamScript;
	public SaveLoadJava5 ObjectsSaveLoad;
	
	public WheelCollider[] ColliderWheels;
	public Transform[] VisualWheels;
	private Vector3 VisualWheelsPos;
	private Quaternion VisualWheelsRot;
	private int WheelsLength;
	
	public Transform RotationToFollow;
	
	public Transform Veichle;
	private Rigidbody VeichleRB;
	private float VeichleSpeed = 50;
	
	//FOR TOUCH 
	public GameObject PullPushButton;
	private Transform PullPushButtonT;
	private Collider PullPushButtonColl;
	private int FingerId = -1;//GIVEN ID
	
	[Header("Tick Only One From Below")]
	public bool Loading;
	public bool Unloading;
	
	public virtual void Start () 
	{
		PullPushButton.SetActive(true);
		PullPushButtonT = PullPushButton.transform;
		PullPushButtonColl = PullPushButton.GetComponent<Collider>();
		VeichleRB = Veichle.gameObject.GetComponent<Rigidbody>();
		
		// Only the centre of mass height is overridden; x and z keep the Rigidbody's current
		// values.
		float CentreheightY = -1.07f;
		Vector3 CentreOfMass = VeichleRB.centerOfMass;
		CentreOfMass.y = CentreheightY;
		VeichleRB.centerOfMass = CentreOfMass;
		
		this.WheelsLength = ColliderWheels.Length;//NUMBER OF WHEELS
		//FOR PARKING BRAKES
		foreach (WheelCollider Wheel in ColliderWheels)
		{
			// FixedUpdate sets the vehicle's velocity directly rather than through wheel torque.
			Wheel.brakeTorque = 5000;
		}
		//FOR RELOAD NEEDS
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
		MessageBox.SetActive(true);
		Message.SetActive(true);
		
		//CAM SET
		MainCamScript.changetarget(Veichle, VeichleRB, 6, false);
		CamScreenFade.SetActive(true);
	}
	
	//FOR TOUCH, KEPT ON UPDATE AS TOUCH INPUTS MIGHT GET MISSED IN FIXED UPDATE
	//FOR CHECKING CAM
	public virtual void Update ()
	{
		for (int i=0;i<Input.touchCount;i++) 
		{			
			Touch touch = Input.GetTouch (i);
			Ray ShootRay = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ShootRay, out hit, 10))
			{
				//FOR START TOUCH
				if (touch.phase == TouchPhase.Began)
				{
					if (hit.collider == PullPushButtonColl)
					{
						// Only one finger is tracked; a new press on the button takes over
						// FingerId, and the button shrinks to 0.3 while held.
						FingerId = touch.fingerId;
						PullPushButtonT.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
						MainCamera5.steertouched = true;
						
						//SOUND
						if (!NowPlay.isPlaying)
						{
							NowPlay.Play();
						}
					}
				}
			}
			
			// Release is checked outside the raycast, so lifting that finger anywhere restores the
			// 0.38 scale and stops the sound.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (FingerId == touch.fingerId)
				{
					PullPushButtonT.localScale = new Vector3 (0.38f, 0.38f, 0.38f);
					MainCamera5.steertouched = false;
					
					NowPlay.Stop();
					FingerId = -1;
				}
			}
		}	
	}
	
	public virtual void FixedUpdate ()
	{
		// The rope is aimed at RotationToFollow every step, even when the button is not held.
		Rope.LookAt(RotationToFollow);
		
		if (FingerId == -1)
		{
			return;
		}
		//FOR WHEELS ROTATION
		for (int i = 0; i < WheelsLength; i++)
		{
			// Only position is copied from the wheel pose; rotation comes from the manual spin
			// below.
			ColliderWheels[i].GetWorldPose(out VisualWheelsPos, out VisualWheelsRot);
			VisualWheels[i].position = VisualWheelsPos;
		}
		//FOR SLIDING EXTENDING AND VEICHLE FORWARD MOVEMENT
		if (Loading == true)
		{			
			// Loading wins if both flags are ticked. The rope's z scale shrinks by 5 per second,
			// and the velocity becomes forward * deltaTime * 50, which is 1 unit per second at a
			// 0.02 s step; this replaces the whole velocity, vertical part included.
			Rope.localScale = Rope.localScale - new Vector3 (0, 0, RopeSpeed * Time.deltaTime);
			VeichleRB.velocity = Veichle.forward * Time.deltaTime * VeichleSpeed;
			
			foreach (Transform wheel in VisualWheels)//FOR WHEELS
			{
				// Spins each visual wheel 120 degrees per second about its local x.
				wheel.Rotate(Vector3.right * Time.deltaTime * 120);
			}
		}
		//FOR SLIDING CONTRACTING AND VEICHLE BACKWARD MOVEMENT		
		else if (Unloading == true)
		{
			// Mirrors Loading: the rope lengthens and the vehicle is pushed backward at the same
			// speed.
			Rope.localScale = Rope.localScale + new Vector3 (0, 0, RopeSpeed * Time.deltaTime);			
			VeichleRB.velocity = -Veichle.forward * Time.deltaTime * VeichleSpeed;
			
			foreach (Transform wheel in VisualWheels)//FOR WHEELS
			{
				wheel.Rotate(-Vector3.right * Time.deltaTime * 120);
			}
		}
	}
	
	public virtual void LastBitDone ()
	{
		// Saves first, then hides the button and message and swaps the visible task point from
		// this one to the next.
		ObjectsSaveLoad.Save();
		PullPushButton.SetActive(false);
		Message.SetActive(false);
		//FOR VisibleNavigationpoints
		NextTaskPoint.SetActive(true);
		ThisTaskPoint.SetActive(false);
	}	
}
