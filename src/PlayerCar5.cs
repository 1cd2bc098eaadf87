/*
 * Touch-controlled vehicle. Raycasts through ControlsCam find which pedal was pressed, and that
 * pedal sets the brakes, a light, smoke, the reverse sound and a drive multiplier. FixedUpdate
 * turns the multiplier into motor torque through an automatic gearbox and matches the wheel meshes
 * to their colliders. The car starts frozen because Awake calls StopTheVeichle. Control starts
 * only after StartTheVeichle, run as a coroutine, clears StopOperating. Both set the static
 * MainCamera5.menuopen, and pedal presses set MainCamera5.pedaltouched.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PlayerCar5 : MonoBehaviour
{
    public Rigidbody ThisRigidBody;
    public Camera ControlsCam;
    public MainCamera5 MainCamScript;
    public ParticleSystem smoke;
    public Transform[] Pedals;
    int PedalsLength;
    public Collider[] PedalsColl;
    /// <summary>
    /// These per-pedal arrays are indexed like Pedals and need at least that many entries.
    /// FingerIds holds the finger that last pressed each pedal.
    /// </summary>
    public int[] FingerIds;
    public int[] MoveTheCar;
    public int[] BrakeTorque;
    public GameObject[] Lights;
    public bool[] SwitchLights;
    public bool[] ThroghSmoke;
    public bool[] PlayRevSound;
    /// <summary>
    /// Index of the last pedal pressed; only this pedal is checked for release.
    /// </summary>
    int Selected;

    public WheelCollider[] ColliderWheels;
    public Transform[] VisualWheels;
    Vector3 VisualWheelsPos;
    Quaternion VisualWheelsRot;
    int WheelsLength;
    int moveCar;
    int CurrentGear;
    public float[] GearRatio;
    int GearRatioLength;
    public float EngineTorque = 100.0f;
    public float MaxEngineRPM = 500.0f;
    public float MinEngineRPM = 100.0f;
    float EngineRPM;
    public bool StopOperating = true;

    public AudioSource VeichleSound;
    public AudioClip VeichleSoundClip;
    public AudioSource EngineStartSound;
    public AudioSource ReverseSound;
    public AudioSource CollisionSound;
    bool TaskStart = true;

    public virtual void Awake()
    {
        StopTheVeichle();
    }

    public virtual void Start()
    {
        PedalsLength = Pedals.Length;
        WheelsLength = ColliderWheels.Length;
        GearRatioLength = GearRatio.Length;
        float CentreheightY = -1.07f;
        // Only the height of the centre of mass changes, to -1.07 in local space, and x and z are
        // kept.
        ThisRigidBody.centerOfMass = new Vector3(ThisRigidBody.centerOfMass.x, CentreheightY, ThisRigidBody.centerOfMass.z);
    }

    public virtual void Update()
    {
        if (StopOperating) return;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(t.position);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit, 10) && t.phase == TouchPhase.Began)
            {
                // The first pedal whose collider was hit wins, and break stops the search.
                for (int j = 0; j < PedalsLength; j++) if (hit.collider == PedalsColl[j])
                {
                        MainCamera5.pedaltouched = true;
                        FingerIds[j] = t.fingerId;
                        Pedals[j].localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        // Every wheel gets the brake torque of the pressed pedal.
                        foreach (WheelCollider wheel in ColliderWheels) wheel.brakeTorque = BrakeTorque[j];
                        Lights[j].SetActive(SwitchLights[j]);
                        if (ThroghSmoke[j]) StartCoroutine(smokee());

                        if (PlayRevSound[j])
                        {
                            if (!ReverseSound.isPlaying) ReverseSound.Play();
                        }
                        else if (!PlayRevSound[j]) ReverseSound.Stop();

                        // This multiplier sets the sign and size of the motor torque in
                        // FixedUpdate, and 0 means no drive.
                        moveCar = MoveTheCar[j];
                        Selected = j;
                        break;
                    }
            }

            // A released or cancelled finger frees the Selected pedal only if it is the finger
            // that pressed it. Brakes and drive are cleared, and only pedal 2 also turns its light
            // off.
            if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && FingerIds[Selected] == t.fingerId)
            {
                MainCamera5.pedaltouched = false;
                FingerIds[Selected] = t.fingerId;
                Pedals[Selected].localScale = new Vector3(1, 1, 1);
                foreach (WheelCollider wheel in ColliderWheels) wheel.brakeTorque = 0;
                if (Selected == 2) Lights[Selected].SetActive(false);
                moveCar = 0;
            }

        }
    }

    public virtual void FixedUpdate()
    {
        if (StopOperating) return;

        // Drag grows with speed, so a speed of 10 gives drag 0.5.
        ThisRigidBody.drag = ThisRigidBody.velocity.magnitude / 20.0f;
        // This averages the first four wheel colliders, so at least four are needed. Wheels at 50
        // rpm with ratio 4 give an EngineRPM of 200.
        EngineRPM = (ColliderWheels[0].rpm + ColliderWheels[1].rpm + ColliderWheels[2].rpm + ColliderWheels[3].rpm) / 4 * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch is 1 at rest and 2.2 at speed 9.5.
        VeichleSound.pitch = 1.0f + ThisRigidBody.velocity.magnitude / 9.5f * 1.2f;
        // Torque is EngineTorque divided by the current ratio times moveCar, so 100 with ratio 4
        // and moveCar 1 gives 25.
        foreach (WheelCollider wheel in ColliderWheels) wheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * moveCar;

        for (int i = 0; i < WheelsLength; i++)
        {
            // Each visual wheel copies its collider's world pose, so VisualWheels needs as many
            // entries as ColliderWheels.
            ColliderWheels[i].GetWorldPose(out VisualWheelsPos, out VisualWheelsRot);
            VisualWheels[i].position = VisualWheelsPos;
            VisualWheels[i].rotation = VisualWheelsRot;
        }
    }

    /// <summary>
    /// Shifts gears using wheel 0's rpm. At or above MaxEngineRPM it picks the lowest gear index
    /// whose product stays below the maximum; at or below MinEngineRPM it picks the highest index
    /// above the minimum. For example, with a max of 500, 150 rpm and ratios {4,2,1}, 600 fails and
    /// 300 passes, giving gear 1. If no gear fits, the gear stays.
    /// </summary>
    public virtual void ShiftGears()
    {
        int AppropriateGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int i = 0; i < GearRatioLength; i++)
            {
                if (ColliderWheels[0].rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }
        else if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;
            for (int j = GearRatioLength - 1; j >= 0; j--)
            {
                if (ColliderWheels[0].rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Plays the collision clip once at the start of each contact, and overlapping clips are
        // allowed.
        if (collision.collider) CollisionSound.PlayOneShot(CollisionSound.clip);
    }

    public virtual void StopTheVeichle()
    {
        // The heavy brake, zeroed velocity and StopOperating flag keep the car still until
        // StartTheVeichle runs.
        foreach (WheelCollider wheel in ColliderWheels) wheel.brakeTorque = 10000;
        StopOperating = true;
        VeichleSound.Stop();
        ReverseSound.Stop();
        MainCamera5.menuopen = true;
        if (ThisRigidBody.velocity != Vector3.zero) ThisRigidBody.velocity = Vector3.zero;
        float CentreheightY = -1.07f;
        ThisRigidBody.centerOfMass = new Vector3(ThisRigidBody.centerOfMass.x, CentreheightY, ThisRigidBody.centerOfMass.z);
    }

    public virtual IEnumerator StartTheVeichle()
    {      
        float CentreheightY = -1.07f;
        Vector3 CentreOfMass = ThisRigidBody.centerOfMass;
        ThisRigidBody.centerOfMass = new Vector3(CentreOfMass.x, CentreheightY, CentreOfMass.z); 
        // The brakes come off at once, but input waits for the delays below.
        foreach (WheelCollider wheel in ColliderWheels) wheel.brakeTorque = 0;

        MainCamera5.menuopen = false;
        // The engine-start sound and its extra second happen only on the first start, so the first
        // start takes 2 s and later ones 1 s.
        if (TaskStart)
        {
            EngineStartSound.Play();
            yield return new WaitForSeconds(1.0f);
            TaskStart = false;
        }

        VeichleSound.clip = VeichleSoundClip;
        if (!VeichleSound.isPlaying) VeichleSound.Play();
        yield return new WaitForSeconds(1.0f);
        StopOperating = false;
    }

    public virtual IEnumerator smokee()
    {
        // Shows smoke for one second per pedal press that requests it.
        smoke.Play();
        yield return new WaitForSeconds(1.0f);
        smoke.Stop();

    }
}
