/*
 * Turns a horizontal thumb slider into wheel steering. Update tracks one finger that began on the
 * thumb collider, slides the thumb along the bar's world-space X range and derives a steering
 * value from its offset. FixedUpdate applies that value to the wheels supplied by changewheel,
 * which must run before Update or FixedUpdate reads the wheel array. The static
 * MainCamera5.steertouched flag is raised while the thumb is held.
 */
using UnityEngine;

public class Joystick5 : MonoBehaviour
{
    public Transform thumb;
    public Collider thumbcoll;
    private float maxleft;
    private float maxright;
    private float center;
    private float centdist;
    private float steervalue;
    public Transform bar;
    public Renderer barRenderer;
    public Camera cam;
    public MainCamera5 camerascript;
    private int fingerid = -1;
    private WheelCollider[] WheelsToSteer;
    private float MaxSteerAngle;
    private float SteerOrigin = 1;

    public void Start()
    {
        // The bar's left edge, right edge, center and half-width limit the thumb and scale the
        // steering value. DoCalculations repeats the same caching.
        this.maxleft = this.barRenderer.bounds.min.x;
        this.maxright = this.barRenderer.bounds.max.x;
        this.center = this.barRenderer.bounds.center.x;
        this.centdist = this.barRenderer.bounds.extents.x;
        this.ResetJoystick();
    }

    public void ResetJoystick()
    {
        this.fingerid = -1;
        this.thumb.localPosition = Vector3.zero;
        this.steervalue = 0;
    }

    public void Update()
    {
        if (!WheelsToSteer[0])
        {
            return;
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = cam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            // Only touches whose ray hits the thumb collider within 10 units count. A drag that
            // slips off the thumb stops moving it until it is back over it.
            if (Physics.Raycast(ray, out hit, 10) && hit.collider == thumbcoll)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    MainCamera5.steertouched = true;
                    this.fingerid = touch.fingerId;
                }
                if (touch.phase == TouchPhase.Moved && this.fingerid == touch.fingerId)
                {
                    // The thumb follows the touch's world X, clamped to the bar's edges.
                    float posx = Mathf.Clamp(this.cam.ScreenToWorldPoint(touch.position).x, this.maxleft, this.maxright);
                    Vector3 temppos = this.thumb.position;
                    temppos.x = posx;
                    this.thumb.position = temppos;
                }
            }
            // Release is checked whether or not the ray hit, so lifting the finger anywhere resets
            // the thumb.
            if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                if (this.fingerid == touch.fingerId)
                {
                    this.ResetJoystick();
                    MainCamera5.steertouched = false;
                }
            }
        }
        // Keeping the thumb inside the bar keeps this value between -1 and 1, with positions right
        // of center giving negative values. For example, center 0, half-width 2 and thumb at 1
        // give -0.5.
        this.steervalue = (this.center - this.thumb.position.x) / this.centdist;
    }

    public void FixedUpdate()
    {
        if (!WheelsToSteer[0])
        {
            return;
        }
        foreach (WheelCollider wheel in WheelsToSteer)
        {
            wheel.steerAngle = this.steervalue * this.MaxSteerAngle * this.SteerOrigin;
        }
    }

    public void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        // Only the first two wheels are kept. The first wheel's tag holds the maximum steering
        // angle and the second's holds a multiplier, both as integer text. int.Parse throws on any
        // other tag.
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
    }

    public void DoCalculations()
    {
        this.maxleft = this.barRenderer.bounds.min.x;
        this.maxright = this.barRenderer.bounds.max.x;
        this.center = this.barRenderer.bounds.center.x;
        this.centdist = this.barRenderer.bounds.extents.x;
    }
}
