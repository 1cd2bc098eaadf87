/*
 * Steers the wheels with a pair of hold-to-turn buttons. Update raycasts each touch. While a
 * finger rests on the left or right button, the steering angle moves toward that side and the
 * button shrinks. Releasing either finger resets the angle to zero. FixedUpdate writes the angle
 * to the wheels given by changewheel, whose tags supply the maximum angle and a multiplier.
 */
using UnityEngine;

public class SteerButtons5 : MonoBehaviour
{
    public Transform leftbutton;
    public Collider leftbuttoncoll;
    private int leftfingtouch = -1;
    public Transform rightbutton;
    public Collider rightbuttoncoll;
    private int rightfingtouch = -1;
    public Camera nextcam;
    public MainCamera5 camerascript;
    private WheelCollider[] WheelsToSteer;
    private float MaxSteerAngle;
    private float steervalue;
    private float SteerOrigin = 1;

    public void Start()
    {
        // Both finger ids are still -1 here, so these two calls restore both buttons to full scale
        // and clear the steering value.
        reset(-1, rightfingtouch);
        reset(leftfingtouch, -1);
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
            Ray ray = nextcam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10))
            {
                // Only the Began and Stationary phases steer, so a finger that moves on a button
                // adds nothing in that frame.
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                {
                    if (hit.collider == leftbuttoncoll)
                    {
                        this.leftfingtouch = touch.fingerId;
                        MainCamera5.steertouched = true;
                        this.leftbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        // The angle changes by twice the maximum per second, so going from zero to
                        // full lock takes half a second. With a maximum of 30 and 0.02 seconds per
                        // frame, each frame adds 1.2 degrees.
                        this.steervalue = this.steervalue - (this.MaxSteerAngle * Time.deltaTime * 2);
                        this.steervalue = Mathf.Clamp(this.steervalue, -this.MaxSteerAngle, this.MaxSteerAngle);
                    }
                    else
                    {

                        if (hit.collider == rightbuttoncoll)
                        {
                            this.rightfingtouch = touch.fingerId;
                            MainCamera5.steertouched = true;
                            this.rightbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            this.steervalue = this.steervalue + (this.MaxSteerAngle * Time.deltaTime * 2);
                            this.steervalue = Mathf.Clamp(this.steervalue, -this.MaxSteerAngle, this.MaxSteerAngle);
                        }
                    }
                }
            }
            if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                // Left is checked first. Releasing the left finger resets the angle even if the
                // right button is still held.
                if (this.leftfingtouch == touch.fingerId)
                {
                    this.reset(-1, this.rightfingtouch);
                }
                else
                {
                    if (this.rightfingtouch == touch.fingerId)
                    {
                        this.reset(this.leftfingtouch, -1);
                    }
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
            // steervalue is already in degrees, so only the multiplier is applied here.
            wheel.steerAngle = this.steervalue * this.SteerOrigin;
        }
    }

    public void changewheel(WheelCollider[] wheels)
    {
        WheelsToSteer = new WheelCollider[2];
        WheelsToSteer[0] = wheels[0];
        WheelsToSteer[1] = wheels[1];
        MaxSteerAngle = int.Parse(WheelsToSteer[0].tag);
        SteerOrigin = int.Parse(WheelsToSteer[1].tag);
    }

    private void reset(int leftfing, int rightfing)
    {
        // Every release zeroes the steering value and clears steertouched. Only a button passed as
        // -1 returns to full scale, and the other finger's id is kept.
        MainCamera5.steertouched = false;
        this.steervalue = 0;
        if (leftfing == -1)
        {
            this.leftbutton.localScale = new Vector3(1f, 1f, 1f);
        }
        if (rightfing == -1)
        {
            this.rightbutton.localScale = new Vector3(1f, 1f, 1f);
        }
        this.leftfingtouch = leftfing;
        this.rightfingtouch = rightfing;
    }
}
