/*
 * Runs a passenger-boarding step when enabled. It caches waypoint positions, records progress,
 * retargets the camera and moves both bus doors to their open positions. MoveOneByOne spawns each
 * ObjectsToMove prefab at StartPoint every DelayInSeconds. Each copy walks the waypoints in order,
 * turning to face the next one, until it reaches the last, where it is destroyed. When the last
 * spawned passenger arrives, it saves, closes the doors, activates the next task point and
 * disables this object.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class PassengerTask5 : MonoBehaviour
{
    public GameObject CamScreenFade;
    public PlayerCar5 VeichleScript;
    public SaveLoadJava5 ObjectsSaveLoad;
    public Transform StartPoint;
    private Vector3 StartPos;
    public Transform[] Waypoints;
    private Vector3[] WaypointsPos;
    private int TotalWaypoints;
    private int i;
    private Vector3 RelativePos;
    private Quaternion RelativeRot;
    private Vector3 EndPos;
    public Transform[] ObjectsToMove;
    public float Speed;
    public float DelayInSeconds;
    private int Count;
    private float MaxObjects;
    private bool LastObject;
    public Transform BusDoor1;
    public Transform BusDoor1OpenPosObj;
    public Transform BusDoor1ClosePosObj;
    public Transform BusDoor2;
    public Transform BusDoor2OpenPosObj;
    public Transform BusDoor2ClosePosObj;
    public GameObject PauseButton;
    public MainCamera5 MainCamScript;
    public int TaskID;
    public bool LastTask;
    public GameObject NextTaskPoint;
    public Transform CameraTarget;
    public float CameraDistance;
    public float CameraHeight;

    public PassengerTask5() {
        Speed = 1;
        DelayInSeconds = 1;
    }

    public virtual void OnEnable() {
        CamScreenFade.SetActive(true);
        TotalWaypoints = this.Waypoints.Length;
        WaypointsPos = new Vector3[TotalWaypoints];
        // Positions are copied once here, so moving a waypoint Transform later does not change the
        // path. At least one waypoint is needed, because EndPos is read from the last one.
        for (i = 0; i < TotalWaypoints; ++i) {
            WaypointsPos[i] = Waypoints[i].position;
        }
        i = 0;
        MaxObjects = this.ObjectsToMove.Length;
        StartPos = StartPoint.position;
        EndPos = WaypointsPos[TotalWaypoints - 1];
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
        MainCamScript.changetarget(CameraTarget, CameraTarget.gameObject.GetComponent<Rigidbody>(), CameraDistance, false);
        MainCamScript.CancelAllTouches();
        PauseButton.SetActive(false);
        BusDoor1.position = BusDoor1OpenPosObj.position;
        BusDoor2.position = BusDoor2OpenPosObj.position;
        StartCoroutine(this.MoveOneByOne());
    }

    public virtual System.Collections.IEnumerator MoveOneByOne() {
        while (Count < MaxObjects) {
            if (Count == MaxObjects - 1) {
                LastObject = true;
            }
            Transform MovingObject = (Transform)Instantiate(ObjectsToMove[Count], StartPos, ObjectsToMove[Count].rotation);
            StartCoroutine(this.MoveObjects(MovingObject, Count, LastObject, 0));
            yield return new WaitForSeconds(DelayInSeconds);
            if (Count < MaxObjects) {
               Count += 1;
            }
        }
    }

    public virtual System.Collections.IEnumerator MoveObjects(Transform @object, int objectindex, bool lastone, int pos) {
        while (@object.position != EndPos) {

            RelativePos = WaypointsPos[pos] - @object.position;
            // Zeroing the vertical part keeps passengers upright, so they turn only around the
            // vertical axis. RelativePos is shared by all walkers, but each one writes and uses it
            // before yielding.
            RelativePos.y = 0;
            @object.rotation = Quaternion.LookRotation(RelativePos);
            @object.position = Vector3.MoveTowards(@object.position, WaypointsPos[pos], (Time.deltaTime * Speed));
            yield return null;
            // With three waypoints, reaching the third one raises pos to 3, but the loop then ends
            // because that position equals EndPos.
            if (@object.position == WaypointsPos[pos]) {
                if (pos < TotalWaypoints) {
                   pos += 1;
                }
            }

        }
        Destroy(@object.gameObject);
        // All walkers share the same path and Speed, so the earlier passengers have already
        // arrived by the time the last one does.
        if (lastone) {
            ObjectsSaveLoad.Save();
            BusDoor1.position = BusDoor1ClosePosObj.position;
            BusDoor2.position = BusDoor2ClosePosObj.position;
            NextTaskPoint.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
