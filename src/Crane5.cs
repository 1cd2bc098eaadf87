/*
 * Drives crane parts from on-screen slider bars. A touch on a bar's thumb selects that bar, and
 * dragging slides the thumb along the bar. Each physics step then turns the thumb's offset from
 * the bar centre into a signed speed. Depending on tags read at start, that speed rotates or
 * translates the matching CraneParts entry along one axis, drives RopeController, or, for a crane
 * truck, slides every arm bar together. Awake must scale the bars before Start lays them out, and
 * all per-bar arrays are indexed by Selected, the most recently touched bar. CanMoveForward and
 * CanMoveBackward are cleared by outside sensors to halt a container loader's travel.
 */
using UnityEngine;

//TASK CRANE RELATED

[System.Serializable]
public class Crane5 : MonoBehaviour
{
	public AudioSource NowPlay;
	
	public Camera ControlsCam;
	
	public MainCamera5 MainCamScript;
	public RopeController RopeScript;
	/// <summary>
	/// Bars and CraneParts are paired by index and need equal counts: OrganizeAll walks Bars using
	/// CraneParts' count, and Update walks ThumbColls using Bars' count.
	/// </summary>
	public Transform[] Bars;
	public Transform[] CraneParts;
	public AudioClip[] SoundClips;
	public AudioClip HydraulicStartSound;
	public AudioClip HydraulicEndSound;
	
	/// <summary>
	/// Index of the bar that also plays the hydraulic start and end one-shots.
	/// </summary>
	public int CraneTopPosInArray;//ROTATING BAR
	//DIRECTION X, YX OR ZX ARRAYS/////GET MAX AND MIN OF BAR BOUNDS, TOUCH POSITION MAX AND MIN///ROTATION BAR POSITION///SAVE LAST COORDINATE WHEN THE FINGER RELEASES
	public float[] ItsMinLimit;
	/// <summary>
	/// Per-part limits, in degrees for rotating parts and local units for moving ones; a rotating
	/// part set to exactly -190 or 190 is widened to 3000 when first touched.
	/// </summary>
	public float[] ItsMaxLimit;
	private int[] DirectionAxis;
	private int[] ThumbsAxis;
	private Transform[] Thumbs;
	private Collider[] ThumbColls;
	private float[] BarsMin;
	private float[] BarsMax;
	private float[] BarsCenter;
	private float[] BarsCenterDist;
	/// <summary>
	/// Holds the finger on each bar, or -1 when the bar is free; FixedUpdate works only while the
	/// selected bar's entry is not -1.
	/// </summary>
	private int[] FingerIds;
	private bool[] HorizontalBar;
	private bool[] RotateThis;//ROTATE
	private bool[] UsingRope;//ROPE
	/// <summary>
	/// Drags, releases and motion all act on this single bar.
	/// </summary>
	private int Selected;
	/// <summary>
	/// Starts true, so Update and FixedUpdate do nothing until another script sets it false.
	/// </summary>
	public bool StopOperating = true;
	
	/// <summary>
	/// A single rotation target shared by all rotating parts; TouchStarted loads the selected
	/// part's saved target and TouchFinished stores it back.
	/// </summary>
	private Vector3 NewRot = Vector3.zero;
	private Vector3 NewPos = Vector3.zero;
	private Vector3[] LastSavedRotAngle;
	private Vector2 TouchNewPos;
	
	/// <summary>
	/// Signed speed from -1 to 1: 0 with the thumb at the bar centre, ±1 at either end.
	/// </summary>
	private float BarThumbDir;//DIRECTION OF BAR THUMB
	
	public bool[] ChangeBarAxis;
	[Header("Is This CraneTruck? Tick & Supply The Bars")]
	public bool CraneTruck;
	public Transform[] ArmBars;
	private float[] ArmBarsMin;
	private float[] ArmBarsMax;
	private Vector3 newposbars;
	
	private float ScreenWidth;
	private float ScreenHeight;
	
	private int ArrayLength;
	
	//FOR CONTAINER LOADER TASK
	[Header("Is This ContainerLoader?Tick & Leave The Booleans checked")]
	public bool ContainerLoader;
	public bool CanMoveForward = true;
	public bool CanMoveBackward = true;
	//FOR IPAD RESOLUTION XY AXIS DISTANCE
	[Header("FOR IPAD RESOLUTION XY AXIS DISTANCE", order=0)]
	private bool ThisIsIpad;

	public virtual void Awake ()
	{
		//FOR IPAD RESOLUTION
		if ((Screen.width == 2048 && Screen.height == 1536) || (Screen.width == 1024 && Screen.height == 768))
		{
			// Only these two exact resolutions count as iPad. The bars shrink to 70% in x and y,
			// and SetPosition later uses smaller margins; this must happen before Start measures
			// the bars.
			for (int i = 0; i < Bars.Length; i++)
			{
				Bars[i].localScale = new Vector3(0.7f, 0.7f, Bars[i].localScale.z);
			}
			ThisIsIpad = true;
		}
		//FOR CRANE TRUCK IF THIS IS
		if (CraneTruck)
		{
			// Fixed local z range for four arm bars; MoveIt iterates over Bars' count, so at most
			// four bars can be used, with at least as many ArmBars.
			this.ArmBarsMin = new float[] {-1.85f, -1.85f, -1.85f, -1.85f};
			this.ArmBarsMax = new float[] {-0.05f, -0.05f, -0.05f, -0.05f};
		}
	}
	
	public virtual void Start () 
	{
		this.ArrayLength = CraneParts.Length;
		this.LastSavedRotAngle = new Vector3[ArrayLength];
		// Screen size is read once, so later resolution changes do not move the bars again.
		this.ScreenWidth = Screen.width;
		this.ScreenHeight = Screen.height;
		//FOR ORGANIZING
		OrganizeAll();
	}	
	
	//FOR TOUCH, KEPT ON UPDATE AS TOUCH INPUTS MIGHT GET MISSED IN FIXED UPDATE
	//FOR CHECKING CAM
	public virtual void Update ()
	{
		if (StopOperating == true)
		{			
			return;	
		}
		
		// Each touch is raycast up to 10 units from ControlsCam; a new touch on any thumb makes
		// that bar Selected, replacing the previous one.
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
					for (int q = 0; q < Bars.Length; q++)
					{
						if (hit.collider == ThumbColls[q])
						{
							TouchStarted(q, touch.fingerId);
							
							break;
						}
					}
				}
				
				// Drags count only while the ray still hits some collider, because this sits
				// inside the raycast branch; the thumb follows the finger's world x or y, clamped
				// to the bar's ends.
				if (touch.phase == TouchPhase.Moved)
				{
					TouchNewPos = ControlsCam.ScreenToWorldPoint(touch.position);
					
					if (FingerIds[Selected] == touch.fingerId)
					{					
						if (HorizontalBar[Selected] == true)
						{
							float HLerp = Mathf.Clamp(TouchNewPos.x, BarsMin[Selected], BarsMax[Selected]);
							
							var newPos = Thumbs[Selected].position;
							newPos.x = HLerp;					
							Thumbs[Selected].position = newPos;
						}
						else if (HorizontalBar[Selected] == false)
						{
							float VLerp = Mathf.Clamp(TouchNewPos.y, BarsMin[Selected], BarsMax[Selected]);
							
							var newPos = Thumbs[Selected].position;
							newPos.y = VLerp;					
							Thumbs[Selected].position = newPos;
						}
					}
				}
			}
			
			// Release is checked outside the raycast, so lifting the finger anywhere ends the
			// drag, but only for the finger on the Selected bar.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (FingerIds[Selected] == touch.fingerId)
				{
					TouchFinished(Selected);
				}
			}
		}
	}
	
	//FOR MOTION
	public virtual void FixedUpdate ()
	{
		if (StopOperating == true)
		{			
			return;	
		}
		
		// Motion runs every physics step while the selected bar is held; inside FixedUpdate,
		// Time.deltaTime is the fixed timestep, which RotateIt and MoveIt scale by.
		if (FingerIds[Selected] != -1)
		{
			DoWork();
		}
	}
	
	private void DoWork ()
	{
		//FOR SOUND
		if (!NowPlay.isPlaying)
		{
			// The clip is the one TouchStarted assigned to this bar, and it is started again
			// whenever it has stopped while the bar is held.
			NowPlay.Play();//PLAYING IT
		}
		//FOR DIRECTION
		BarThumbDir = (BarsCenter[Selected] - Thumbs[Selected].position[ThumbsAxis[Selected]]) / BarsCenterDist[Selected];
		//CHANGES ON MOVEMENT
		if (ChangeBarAxis[Selected] == true)
		{
			// BarThumbDir is (centre - thumb) / half-length, so with centre 0, half-length 2 and
			// the thumb at 1 it is -0.5; moving toward the bar's max side gives negative values,
			// and ChangeBarAxis flips the sign per bar.
			BarThumbDir *= -1;
		}
		//MOVEMENT AND RATATION
		if (UsingRope[Selected] == false)
		{
			if (RotateThis[Selected] == true)
			{
				RotateIt();
			}
			else if (RotateThis[Selected] == false)
			{
				MoveIt();
			}
		}
		else if (UsingRope[Selected] == true)
		{
			// Rope bars skip rotation and movement: RopeController gets the signed speed directly,
			// and TouchFinished later sends it 0.
			RopeScript.myrope(BarThumbDir);
		}
	}
	
	//FOR ROTATION
	private void RotateIt ()
	{
		// 15 degrees per second, which is 0.3 degrees per 0.02 s step.
		float DeltaRot = Time.deltaTime * 15;
		
		// The target angle builds up on one axis and is clamped to the part's limits. The other
		// axes keep the saved target (zero before first use), so the part is turned toward that
		// full Euler rotation, at most DeltaRot degrees per step.
		NewRot[DirectionAxis[Selected]] = NewRot[DirectionAxis[Selected]] + (DeltaRot * BarThumbDir);
		NewRot[DirectionAxis[Selected]] = Mathf.Clamp((NewRot[DirectionAxis[Selected]]), ItsMinLimit[Selected], ItsMaxLimit[Selected]);
		this.CraneParts[Selected].localRotation = Quaternion.RotateTowards(this.CraneParts[Selected].localRotation, Quaternion.Euler(NewRot), DeltaRot);
	}
	
	//FOR MOVEMENT
	private void MoveIt ()
	{
		// At full deflection this is one local unit per second, for example 0.02 per 0.02 s step.
		float DeltaMov = Time.deltaTime * BarThumbDir;
		
		if (CraneTruck == true)//FOR CRANE TRUCK
		{
			// Crane truck mode ignores the selected part: every arm bar moves by half of DeltaMov
			// on local z, clamped to -1.85..-0.05, so z -1.0 becomes -0.99 when DeltaMov is 0.02.
			for (int q = 0; q < Bars.Length; q++)
			{
				newposbars = ArmBars[q].localPosition;
				
				newposbars[2] = newposbars[2] + (DeltaMov * 0.5f);						
				newposbars[2] = Mathf.Clamp(newposbars[2], ArmBarsMin[q], ArmBarsMax[q]);
				
				ArmBars[q].localPosition = (newposbars);
			}
		}
		else
		{
			NewPos = CraneParts[Selected].localPosition;
			
			if (ContainerLoader == true)//FOR CONTAINER LOADER TASK
			{
				// A positive speed needs CanMoveForward and a negative one needs CanMoveBackward;
				// a blocked direction leaves the position unchanged while the opposite direction
				// still moves.
				if ((BarThumbDir > 0 && CanMoveForward == true) || (BarThumbDir < 0 && CanMoveBackward == true))
				{
					NewPos[DirectionAxis[Selected]] = NewPos[DirectionAxis[Selected]] + DeltaMov;
				}
			}
			else if (ContainerLoader == false)
			{
				NewPos[DirectionAxis[Selected]] = NewPos[DirectionAxis[Selected]] + DeltaMov;
			}
			
			// The clamp runs in both modes, so the part stays inside its limits.
			NewPos[DirectionAxis[Selected]] = Mathf.Clamp(NewPos[DirectionAxis[Selected]], ItsMinLimit[Selected], ItsMaxLimit[Selected]);
			
			CraneParts[Selected].localPosition = (NewPos);
		}
	}
	
	private void TouchStarted (int SeqNo, int FingerID)
	{
		// Selecting a new bar replaces Selected without changing other bars' finger entries.
		Selected = SeqNo;
		FingerIds[Selected] = FingerID;
		// A static flag shared with MainCamera5 and other scripts that set it; TouchFinished
		// clears it.
		MainCamera5.steertouched = true;
		
		//SOUND
		if (Selected == CraneTopPosInArray)
		{
			NowPlay.PlayOneShot(HydraulicStartSound, 1);
		}
		NowPlay.clip = SoundClips[Selected];
		
		//FOR ROTATIONAL BARS
		if (RotateThis[Selected] == true)
		{
			NewRot = LastSavedRotAngle[Selected];
			
			// The widened limits are written into the public arrays themselves, so they stay for
			// the rest of the session.
			if (ItsMinLimit[Selected] == -190)
			{
				ItsMinLimit[Selected] = -3000;
			}
			
			if (ItsMaxLimit[Selected] == 190)
			{
				ItsMaxLimit[Selected] = 3000;
			}
		}
	}
	
	private void TouchFinished (int SeqNo)
	{
		if (RotateThis[SeqNo] == true)
		{
			LastSavedRotAngle[SeqNo] = NewRot;
		}
		
		// Only the thumb's local x is reset, and BarThumbDir is zeroed so no leftover speed
		// remains.
		Vector3 thumbPos = this.Thumbs[SeqNo].localPosition;
		thumbPos.x = 0;
		this.Thumbs[SeqNo].localPosition = thumbPos;
		BarThumbDir = 0;		
		MainCamera5.steertouched = false;
		if (UsingRope[SeqNo] == true)
		{
			RopeScript.myrope(0);
		}
		
		NowPlay.Stop();
		
		if (SeqNo == CraneTopPosInArray)
		{
			NowPlay.PlayOneShot(HydraulicEndSound, 1);
		}
		
		// Freeing the finger last stops FixedUpdate from calling DoWork for this bar.
		this.FingerIds[SeqNo] = -1;
	}
	
	//FOR ORGANIZING
	private void OrganizeAll ()
	{
		// Every per-bar array is sized by ArrayLength, so Start must set it before this runs.
		this.HorizontalBar = new bool[ArrayLength];
		this.RotateThis = new bool[ArrayLength];
		this.DirectionAxis = new int[ArrayLength];
		this.ThumbsAxis = new int[ArrayLength];
		this.BarsMin = new float[ArrayLength];
		this.BarsMax = new float[ArrayLength];
		this.BarsCenter = new float[ArrayLength];
		this.BarsCenterDist = new float[ArrayLength];
		this.Thumbs = new Transform[ArrayLength];
		this.ThumbColls = new Collider[ArrayLength];
		this.FingerIds = new int[ArrayLength];
		this.UsingRope = new bool[ArrayLength];
		
		for (int q = 0; q < ArrayLength; q++)
		{
			// A bar's first child is its thumb, whose collider Update matches against raycast
			// hits.
			Thumbs[q] = Bars[q].GetChild(0);
			ThumbColls[q] = Thumbs[q].GetComponent<Collider>();
			FingerIds[q] = -1;
			
			string barName = Bars[q].gameObject.tag;
			string thumbName = Thumbs[q].gameObject.tag;
			var itsbar = Bars[q].GetComponent<Renderer>();
			
			// The bar tag decides layout. Rop bars go mid-left and drive the rope, while Hori and
			// Vert bars take a placement code from tag characters 4 and 5; for example, HoriBR
			// places a horizontal bar bottom-right.
			if (barName.StartsWith("Rop") == true)//FOR ROPE MOTION
			{
				UsingRope[q] = true;
				HorizontalBar[q] = false;
				DirectionAxis[q] = 0;
				RotateThis[q] = false;
				ThumbsAxis[q] = 1;				
				
				if (ThisIsIpad == false)
				{
					this.SetPosition(5, 0, Bars[q], "ML", itsbar, q, false);
				}
				else if (ThisIsIpad == true)
				{
					this.SetPosition(3, 0, Bars[q], "ML", itsbar, q, false);
				}
			}
			else if (barName.StartsWith("Hori") == true)//FOR HORIZONTAL BARS
			{
				UsingRope[q] = false;
				HorizontalBar[q] = true;
				ThumbsAxis[q] = 0;
				
				if (ThisIsIpad == false)
				{
					// Horizontal bars get an x margin of 10% (5% on iPad) and a y margin of 5%
					// (3%), both measured against screen height.
					this.SetPosition(10, 5, Bars[q], barName.Substring(4, 2), itsbar, q, true);
				}
				else if (ThisIsIpad == true)
				{
					this.SetPosition(5, 3, Bars[q], barName.Substring(4, 2), itsbar, q, true);
				}
			}
			else if (barName.StartsWith("Vert") == true)//FOR Vertical BARS
			{
				UsingRope[q] = false;
				HorizontalBar[q] = false;
				ThumbsAxis[q] = 1;
				
				if (ThisIsIpad == false)
				{
					this.SetPosition(5, 0, Bars[q], barName.Substring(4, 2), itsbar, q, false);
				}
				else if (ThisIsIpad == true)
				{
					this.SetPosition(3, 0, Bars[q], barName.Substring(4, 2), itsbar, q, false);
				}
			}
			
			// The thumb tag is read after the bar tag and overrides its defaults: Mov or Rot picks
			// translation or rotation, and an XX, YY or ZZ ending picks axis 0, 1 or 2; with no
			// match the axis stays 0.
			if (thumbName.StartsWith("Mov") == true)//FOR TRANSLATIONAL MOVEMENT
			{
				RotateThis[q] = false;
			}
			else if (thumbName.StartsWith("Rot") == true)//FOR ROTATION
			{
				RotateThis[q] = true;
			}
			//FOR MOTION SET
			if (thumbName.EndsWith("XX") == true)//FOR MOTION X
			{	
				DirectionAxis[q] = 0;
			}
			else if (thumbName.EndsWith("YY") == true)//FOR MOTION Y
			{
				DirectionAxis[q] = 1;
			}
			else if (thumbName.EndsWith("ZZ") == true)//FOR MOTION Z
			{
				DirectionAxis[q] = 2;
			}
		}
	}	
	
	/// <summary>
	/// Margins are percentages of screen height, offset by half the bar's on-screen size so the
	/// bar's edge sits at the margin; at height 1080, a 10% margin is 108 px, and a 200 px wide bar
	/// gets centre x 208.
	/// </summary>
	private void SetPosition (float DistanceX, float DistanceY, Transform ItsBar, string WhereToPlace, Renderer ItsRenderer, int itsindex, bool Hori)
	{
		//FOR SCREEN
		var lcoorMin = ControlsCam.WorldToScreenPoint(ItsRenderer.bounds.min);//FOR MONITOR ORIGIN - MINIMUM POINT
		var hcoorMax = ControlsCam.WorldToScreenPoint(ItsRenderer.bounds.max);//FOR MONITOR ORIGIN - MAXIMUM POINT
		
		var BarLenX = Mathf.Abs(hcoorMax.x - lcoorMin.x);//LENGTH OF BAR AS X IN SCREEN
		var BarBreadY = Mathf.Abs(hcoorMax.y - lcoorMin.y);//LENGTH OF BAR AS Y IN SCREEN
		
		var BedPosX = DistanceX / 100 * ScreenHeight;//FOR BEING IN BACK PERCENT IN SCREEN IN X		
		BedPosX = BarLenX / 2 + BedPosX;
		
		var BedPosY = DistanceY / 100 * ScreenHeight;//FOR FLOATING PERCENT IN SCREEN IN Y
		BedPosY = BarBreadY / 2 + BedPosY;
		
		
		// Keeping the bar's own screen depth in z puts the converted point back at the same camera
		// distance; an unknown placement code leaves x and y as they are.
		var dpos = ControlsCam.WorldToScreenPoint(ItsBar.position);//FOR BAR POSITION
		
		//CORNERS AND MID POINTS
		if (WhereToPlace == "BL")
		{
			dpos.x = BedPosX;
			dpos.y = BedPosY;
		}
		else if (WhereToPlace == "BR")
		{
			dpos.x = ScreenWidth - BedPosX;
			dpos.y = BedPosY;
		}
		else if (WhereToPlace == "ML")
		{
			dpos.x = BedPosX;
			dpos.y = ScreenHeight / 2;
		}
		else if (WhereToPlace == "MR")
		{
			dpos.x = ScreenWidth - BedPosX;
			dpos.y = ScreenHeight / 2;
		}
		else if (WhereToPlace == "MB")
		{
			dpos.x = ScreenWidth / 2;
			dpos.y = BedPosY;
		}
		
		ItsBar.position = ControlsCam.ScreenToWorldPoint(dpos);//FOR WORLD POSITION
		
		//FOR BARS EXTREME POINTS
		if (Hori == true)
		{
			// Bounds are read after the move, giving the world-space ends, centre and half-length
			// that Update clamps to and DoWork divides by.
			BarsMin[itsindex] = ItsRenderer.bounds.min.x;
			BarsMax[itsindex] = ItsRenderer.bounds.max.x;
			BarsCenter[itsindex] = ItsRenderer.bounds.center.x;
			BarsCenterDist[itsindex] = ItsRenderer.bounds.extents.x;
		}
		else if (Hori == false)
		{
			BarsMin[itsindex] = ItsRenderer.bounds.min.y;
			BarsMax[itsindex] = ItsRenderer.bounds.max.y;
			BarsCenter[itsindex] = ItsRenderer.bounds.center.y;
			BarsCenterDist[itsindex] = ItsRenderer.bounds.extents.y;
		}
	}	
}
