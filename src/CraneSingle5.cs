/*
 * Turns a touch-dragged on-screen slider into crane motion. Update lets the finger that grabbed
 * the thumb drag it along the bar. FixedUpdate turns the thumb's offset from the bar centre into a
 * signed value of about -1..1 that rotates a part, moves a part or drives a rope. OrganizeAll
 * reads the bar and thumb tags to choose the mode, axis and screen placement, and GetRot and
 * SetRot keep target angles in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CraneSingle5 : MonoBehaviour
{
	public Camera ControlsCam;

	public MainCamera5 MainCamScript;
	public RopeController RopeScript;

	public AudioSource NowPlay;
	public AudioClip SoundClip;
	public Transform Bar;
	public Transform CranePart;
	/// <summary>
	/// Clamp range on the driven axis: degrees when rotating, local units when moving.
	/// </summary>
	public float ItsMinLimit;
	public float ItsMaxLimit;

	Rigidbody CranePartRB;

	/// <summary>
	/// Vector3 component index 0, 1 or 2, chosen by the thumb tag's XX, YY or ZZ suffix.
	/// </summary>
	int DirectionAxis;
	Vector3 Direction;
	Transform Thumb;
	Collider ThumbColl;

	float BarLength;
	/// <summary>
	/// Bar ends, centre and half-length along its sliding axis in world space, set by OrganizeAll
	/// or SetPosition.
	/// </summary>
	float BarMin;
	float BarMax;
	float BarsCenter;
	float BarsCenterDist;

	/// <summary>
	/// Finger holding the thumb, or -1 when the thumb is free; FixedUpdate only drives the crane
	/// while it is set.
	/// </summary>
	int FingerId;

	bool HorizontalBar;
	bool RotateThis;
	bool UsingRope;
	/// <summary>
	/// Starts true, so the control does nothing until it is cleared.
	/// </summary>
	public bool StopOperating = true;

	Vector3 NewRot1 = Vector3.zero;
	Vector3 NewPos1 = Vector3.zero;
	float LastSavedRotAngle1;

	Vector2 NewPos;
	float BarThumbDir;

	public bool ChangeBarAxis;

	[Header("What Lorry Is This? Tick And Assign 2nd Part")]
	public bool RecoveryTruck;
	public bool LogisticTruck;
	public bool DumperTruck;
	public Transform SecondCranePart;
	Vector3 NewRot2 = Vector3.zero;
	Vector3 NewPos2 = Vector3.zero;

	float LastSavedRotAngle2;

	float ScreenWidth;
	float ScreenHeight;

	[Header("FOR IPAD RESOLUTION XY AXIS DISTANCE")]
	bool ThisIsIpad;

	public bool ForkLift;
	public bool CanMoveDown = true;
	
	void Awake () 
	{
		//Special Configuration For Ipad Resolution
		if((Screen.width == 2048 && Screen.height == 1536) || (Screen.width == 1024 && Screen.height == 768))
		{
			Bar.localScale = new Vector3(0.7f,0.7f,Bar.localScale.z);
			ThisIsIpad = true;
		}
	}

	void Start () 
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

		OrganizeAll();
	}
	
	void Update () 
	{
		if(StopOperating)
			return;
		
		// Each touch is raycast from the controls camera up to 10 units, and one that begins on
		// the thumb's collider claims the thumb.
		for(int i = 0;i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,10))
			{
				if(touch.phase == TouchPhase.Began)
				{
					if(hit.collider == ThumbColl)
					{
						TouchStarted(touch.fingerId);
					}
					
				}
				if(touch.phase == TouchPhase.Moved)
				{
					// Dragging only applies while the ray still hits something, and it moves the
					// thumb along the bar axis, clamped to the bar's ends.
					NewPos = ControlsCam.ScreenToWorldPoint(touch.position);
					if(FingerId == touch.fingerId)
					{
						if(HorizontalBar)
						{

							float clampedX = Mathf.Clamp(NewPos.x,BarMin,BarMax);
							Vector3 newThp = Thumb.position;
							newThp.x = clampedX;
							Thumb.position = newThp;

						}else if(!HorizontalBar)
						{

							float clampedY = Mathf.Clamp(NewPos.y,BarMin,BarMax);
							Vector3 newThp = Thumb.position;
							newThp.y = clampedY;
							Thumb.position = newThp;
						}
					}
				}
			}
			// Release is checked outside the raycast, so lifting the finger anywhere frees the
			// thumb.
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if(FingerId == touch.fingerId)
					TouchFinished();
			}
		}
	}

	void FixedUpdate()
	{
		if(StopOperating)
			return;
		
		if(FingerId != -1)
			DoWork();
	}

	void DoWork()
	{
		if(!NowPlay.isPlaying)
		{
			NowPlay.Play();
		}
		
		if(HorizontalBar)
		{
			// Example: with centre 0 and half-length 2, a thumb at -1 gives 0.5; the min end gives
			// +1 and the max end gives -1.
			BarThumbDir = (BarsCenter-Thumb.position.x)/BarsCenterDist;
		}
		else if(!HorizontalBar)
		{
			BarThumbDir = (BarsCenter-Thumb.position.y)/BarsCenterDist;
		}

		if(ChangeBarAxis)
		{
			BarThumbDir *= -1;
		}
		
		if(!UsingRope)
		{
			if(RotateThis)
			{
				RotateIt();
			}	
			else if(!RotateThis)
			{
				MoveIt();
			}	
		}else if(UsingRope)
		{
			RopeScript.myrope(BarThumbDir);
		}
	}
	
	void RotateIt()
	{
		// Full deflection turns 15 degrees per second; the target is clamped to the limits, and
		// RotateTowards caps each step at the same rate.
		float RealRotSpeed = Time.deltaTime*15;
		
		NewRot1[DirectionAxis] = NewRot1[DirectionAxis] + (RealRotSpeed * BarThumbDir);
		NewRot1[DirectionAxis] = Mathf.Clamp(NewRot1[DirectionAxis],ItsMinLimit,ItsMaxLimit);
		
		CranePart.localRotation = Quaternion.RotateTowards(CranePart.localRotation,Quaternion.Euler(NewRot1),RealRotSpeed);
		
		// Only the first set truck flag applies, and it drives the second part with the opposite
		// sign: logistic uses z in 0..170, recovery uses x in 0..64 at half rate, and dumper uses
		// local y in 1.2..2.2.
		if(SecondCranePart)
		{
			if(LogisticTruck)
			{
				NewRot2.z = NewRot2.z - (RealRotSpeed * BarThumbDir);
				NewRot2.z = Mathf.Clamp(NewRot2.z,0,170);
				SecondCranePart.localRotation = Quaternion.RotateTowards(SecondCranePart.localRotation,Quaternion.Euler(NewRot2),RealRotSpeed);
			}else if(RecoveryTruck)
			{
				NewRot2.x = NewRot2.x - ((RealRotSpeed/2) * BarThumbDir);
				NewRot2.x = Mathf.Clamp(NewRot2.x,0,64);
				SecondCranePart.localRotation = Quaternion.RotateTowards(SecondCranePart.localRotation,Quaternion.Euler(NewRot2),RealRotSpeed);
			}else if(DumperTruck)
			{
				NewPos2 = SecondCranePart.localPosition;
				NewPos2.y = NewPos2.y - (Time.deltaTime * (BarThumbDir/2));
				NewPos2.y = Mathf.Clamp(NewPos2.y,1.2f,2.2f);
				SecondCranePart.localPosition = NewPos2;
			}

		}
	}
	
	void MoveIt()
	{
		float RealMoveSpeed = Time.deltaTime * BarThumbDir;
		
		NewPos2 = CranePart.localPosition;
		if(!ForkLift)
			NewPos2[DirectionAxis] = NewPos2[DirectionAxis] + RealMoveSpeed;
		else if(ForkLift)
		{
			// While CanMoveDown is false, only positive slider values move the part.
			if(CanMoveDown)
				NewPos2[DirectionAxis] = NewPos2[DirectionAxis] + RealMoveSpeed;
			else if(!CanMoveDown)
			{
				if(!(BarThumbDir <= 0))
					NewPos2[DirectionAxis] = NewPos2[DirectionAxis] + RealMoveSpeed;
			}
		}

		NewPos2[DirectionAxis] = Mathf.Clamp(NewPos2[DirectionAxis],ItsMinLimit,ItsMaxLimit);
		CranePart.localPosition = NewPos2;
	}
	
	void TouchStarted(int FingerID)
	{
		FingerId = FingerID;
		// Makes MainCamera5 ignore touches for orbiting and pinching while the thumb is held.
		MainCamera5.steertouched = true;
		NowPlay.clip = SoundClip;
	}
	public void TouchFinished()
	{
		// Recentres the thumb on local x; the rope gets an explicit 0 because FixedUpdate stops
		// calling it once FingerId is -1.
		Vector3 thumbPos = Thumb.localPosition;
		thumbPos.x = 0;
		Thumb.localPosition = thumbPos;

		BarThumbDir = 0;

		MainCamera5.steertouched = false;
		if(UsingRope)
		{
			RopeScript.myrope(0);
		}
		NowPlay.Stop();
		FingerId = -1;
	}

	public void GetRot (int CurrentTaskID)
	{
		// Keys combine the scene build index and the task id, so scene 3 and task 2 give "L3T2R1",
		// and missing keys read as 0. Only the target is restored; the part turns toward it once
		// the slider moves.
		string MyKey = "L" + SceneManager.GetActiveScene().buildIndex + "T" + CurrentTaskID + "R1";
		LastSavedRotAngle1 = PlayerPrefs.GetFloat(MyKey,0);
		NewRot1[DirectionAxis] = LastSavedRotAngle1;
		
		if(SecondCranePart)
		{
			string MyKey2 = "L" + SceneManager.GetActiveScene().buildIndex + "T" + CurrentTaskID + "R2";
			LastSavedRotAngle2 = PlayerPrefs.GetFloat(MyKey2,0);
			if(LogisticTruck)
			{
				NewRot2.z = LastSavedRotAngle2;
			}else if(RecoveryTruck)
			{
				NewRot2.x = LastSavedRotAngle2;
			}
		}
	}

	public void SetRot (int OpenRampsTaskID)
	{
		string MyKey = "L" + SceneManager.GetActiveScene().buildIndex + "T" + OpenRampsTaskID + "R1";
		// Saves the target angles, which the parts may not have reached yet.
		PlayerPrefs.SetFloat(MyKey,NewRot1[DirectionAxis]);

		if(SecondCranePart)
		{

			string MyKey2 = "L" + SceneManager.GetActiveScene().buildIndex + "T" + OpenRampsTaskID + "R2";
			if(LogisticTruck)
			{
				PlayerPrefs.SetFloat(MyKey2,NewRot2.z);

			}else if(RecoveryTruck)
			{
				PlayerPrefs.SetFloat(MyKey2,NewRot2.x);
			}

		}
	}

	void OrganizeAll()
	{
		// The thumb must be the bar's first child and carry a collider, since Update matches
		// raycast hits against it.
		Thumb = Bar.GetChild(0);
		ThumbColl = (Thumb.gameObject.GetComponent<Collider>());
		
		FingerId = -1;

		Renderer BarRend = (Bar.gameObject.GetComponent<Renderer>());
		string BarTag = Bar.gameObject.tag;
		string ThumbTag = Thumb.gameObject.tag;

		if(BarTag == "Rope")
		{
			UsingRope = true;
			
			BarMin = BarRend.bounds.min.y;
			BarMax = BarRend.bounds.max.y;
			
			BarsCenter = BarRend.bounds.center.y;
			BarsCenterDist = BarRend.bounds.extents.y;

			SetPosition(5,0,Bar,"ML",BarRend,false);
		}else
		{
			UsingRope = false;

			// Tags are Hori or Vert plus a placement code of BL, BR, ML, MR or MB, so "HoriBR"
			// puts a horizontal bar at the bottom right.
			if(BarTag.StartsWith("Hori"))
			{
				HorizontalBar = true;
				if(!ThisIsIpad)
					SetPosition(10,5,Bar,BarTag.Substring(4,2),BarRend,true);
				else if(ThisIsIpad)
					SetPosition(5,3,Bar,BarTag.Substring(4,2),BarRend,true);

			}else if(BarTag.StartsWith("Vert"))
			{
				HorizontalBar = false;

				if(!ThisIsIpad)
					SetPosition(5,0,Bar,BarTag.Substring(4,2),BarRend,false);
				else if(ThisIsIpad)
					SetPosition(3,0,Bar,BarTag.Substring(4,2),BarRend,false);
			}

			// Thumb tags start with Mov or Rot and end with XX, YY or ZZ, so "RotYY" turns the
			// part about local y.
			if(ThumbTag.StartsWith("Mov"))
			{
				RotateThis = false;
			}else if(ThumbTag.StartsWith("Rot"))
			{
				RotateThis = true;
			}

			if(ThumbTag.EndsWith("XX"))
			{
				DirectionAxis = 0;
			}else if(ThumbTag.EndsWith("YY"))
			{
				DirectionAxis = 1;
			}else if(ThumbTag.EndsWith("ZZ"))
			{
				DirectionAxis = 2;
			}
		}
	}

	void SetPosition(float DistanceX,float DistanceY,Transform ItsBar,string WhereToPlace,Renderer ItsRenderer,bool Hori)
	{
		Vector3 BarMinPos = ControlsCam.WorldToScreenPoint(ItsRenderer.bounds.min);
		Vector3 BarMaxPos = ControlsCam.WorldToScreenPoint(ItsRenderer.bounds.max);

		int BarX = (int)Mathf.Abs(BarMaxPos.x-BarMinPos.x);
		int BarY = (int)Mathf.Abs(BarMaxPos.y-BarMinPos.y);

		
		// Margins are a percentage of screen height plus half the bar's pixel size: a height of
		// 1080, DistanceX 10 and a 200-pixel bar give 108 + 100 = 208 pixels.
		float MDistanceX = ((DistanceX/100)*ScreenHeight);
		MDistanceX = BarX/2+MDistanceX;
		
		float MDistanceY = ((DistanceY/100)*ScreenHeight);
		MDistanceY = BarY/2+MDistanceY;
		
		// Keeping the bar's screen depth returns it at the same distance from the camera; unknown
		// placement codes leave it in place.
		Vector3 pos = ControlsCam.WorldToScreenPoint(ItsBar.position);
		
		if(WhereToPlace == "BL")
		{
			pos.x = MDistanceX;
			pos.y = MDistanceY;
		}else if(WhereToPlace == "BR")
		{
			pos.x = ScreenWidth-MDistanceX;
			pos.y = MDistanceY;
		}else if(WhereToPlace == "ML")
		{
			pos.x = MDistanceX;
			pos.y = ScreenHeight/2;
		}else if(WhereToPlace == "MR")
		{
			pos.x = ScreenWidth-MDistanceX;
			pos.y = ScreenHeight/2;
		}else if(WhereToPlace == "MB")
		{
			pos.x = ScreenWidth/2;
			pos.y = MDistanceY;
		}
		ItsBar.position = ControlsCam.ScreenToWorldPoint(pos);
		
		// Bounds are read after the move, so clamping and centring match the bar's new place.
		if(Hori)
		{
			BarMin = ItsRenderer.bounds.min.x;
			BarMax = ItsRenderer.bounds.max.x;
			
			BarsCenter = ItsRenderer.bounds.center.x;
			BarsCenterDist = ItsRenderer.bounds.extents.x;
		}else if(!Hori)
		{
			BarMin = ItsRenderer.bounds.min.y;
			BarMax = ItsRenderer.bounds.max.y;
			
			BarsCenter = ItsRenderer.bounds.center.y;
			BarsCenterDist = ItsRenderer.bounds.extents.y;
		}
	}
}
