/*
 * Turns an on-screen steering wheel into wheel angles. A touch that begins on the wheel collider
 * is tracked by its finger id. The change in its angle around the wheel's screen-space pivot is
 * added to finalangle, limited to one full turn either way. After release the wheel spins back to
 * zero, and FixedUpdate scales finalangle into the steer angle of the wheels given by changewheel.
 */
using UnityEngine;

public class SteerWheel5 : MonoBehaviour
{
    public Transform SteerWheel;
    public Collider SteerWheelColl;
    private Vector2 pivotpoint;
    private float angle;
    private float angle1;
    private float angle2;
    private int finalangle;
    private Vector2 touchpos;
    private Vector2 dir;
    private bool returning;
    private int fingerid = -1;
    public Camera ControlsCam;
    public MainCamera5 maincamscript;
    public WheelCollider[] WheelsToSteer;
    private float MaxSteerAngle;
    private float SteerOrigin = 1;

    public void Start()
    {
        // The pivot is the collider's center in screen pixels, the same frame in which touch
        // angles are measured.
        this.pivotpoint = ControlsCam.WorldToScreenPoint(SteerWheelColl.bounds.center);
    }

    public void Update()
    {
        if (!WheelsToSteer[0])
        {
            return;
        }
        // The wheel's rotation is set from last frame's angle, before the return step and the
        // touch handling change it.
        this.SteerWheel.eulerAngles = new Vector3(0, 0, this.finalangle);
        if (this.returning)
        {
            // The wheel returns at 250 degrees per second, and the int cast drops the fraction
            // each frame.
            this.finalangle = (int)Mathf.MoveTowards(this.finalangle, 0, Time.deltaTime * 250);
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            this.touchpos = touch.position;
            Ray ray = ControlsCam.ScreenPointToRay(this.touchpos);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10) && hit.collider == SteerWheelColl)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    MainCamera5.steertouched = true;
                    this.returning = false;
                    this.fingerid = touch.fingerId;
                    this.dir = this.touchpos - this.pivotpoint;
                    // Atan2 with x first measures clockwise from straight up. A touch directly
                    // right of the pivot gives 90, and one directly left gives -90, which is
                    // shifted to 270.
                    this.angle = Mathf.Atan2(this.dir.x, this.dir.y) * Mathf.Rad2Deg;
                    if(this.angle < 0)
                    {
                        this.angle += 360;
                    }
                    this.angle1 = this.angle;
                }
                if (touch.phase == TouchPhase.Moved && this.fingerid == touch.fingerId)
                {
                    this.returning = false;
                    this.dir = this.touchpos - this.pivotpoint;
                    this.angle = Mathf.Atan2(this.dir.x, this.dir.y) * Mathf.Rad2Deg;
                    if(this.angle < 0)
                    {
                        this.angle += 360;
                    }
                    // Wrapping keeps each frame's change between -180 and 180 across the 0/360
                    // seam. Moving from 350 to 10 gives -340, which is corrected to 20.
                    this.angle2 = this.angle - this.angle1;
                    if (this.angle2 > 180f)
                    {
                        this.angle2 -= 360f;
                    }
                    if (this.angle2 < -180f)
                    {
                        this.angle2 += 360f;
                    }
                    // Adding up deltas, instead of using the absolute angle, lets the wheel turn
                    // past half a turn. The clamp stops it at one full turn either way.
                    this.finalangle = (int)(this.finalangle + this.angle2);
                    this.angle1 = this.angle;
                    this.finalangle = Mathf.Clamp(this.finalangle, -360, 360);
                }
            }
            // Release is matched by finger id whether or not the ray still hits the wheel.
            if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                if (this.fingerid == touch.fingerId)
                {
                    this.returning = true;
                    this.fingerid = -1;
                    MainCamera5.steertouched = false;
                }
            }
        }
    }

    public void FixedUpdate()
    {
        if (!WheelsToSteer[0])
        {
            return;
        }
        foreach (WheelCollider wheel in WheelsToSteer)
        {
            wheel.steerAngle = this.finalangle * this.MaxSteerAngle * this.SteerOrigin;
        }
    }

    public void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
        // The tag's maximum becomes steering degrees per degree of wheel rotation, rounded to
        // three decimals, so a full 360 turn gives about the tag value. For example, a tag of 30
        // gives 0.083, and a finalangle of 180 then steers 14.94 degrees.
        MaxSteerAngle = Mathf.Round(MaxSteerAngle / 360f * 1000) / 1000;
    }

    public void DoCalculations()
    {
        // The pivot is recomputed from this object's own collider, not from SteerWheelColl.
        Vector2 center = gameObject.GetComponent<Collider>().bounds.center;
        this.pivotpoint = ControlsCam.WorldToScreenPoint(center);
    }
}
