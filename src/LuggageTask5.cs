/*
 * Runs a luggage-loading step as soon as the component is enabled. It records progress, points the
 * camera at CameraTarget, stops the vehicle and starts the belt. MoveOneByOne spawns each
 * ObjectsToMove prefab at StartPoint every DelayInSeconds. A MoveObjects coroutine for each item
 * slides it to EndPoint, destroys it there and shows its dolly counterpart. When the last item
 * arrives, it saves, stops the belt and its sound, activates the next task point and disables this
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class LuggageTask5 : MonoBehaviour
{
    public GameObject CamScreenFade;
    public PlayerCar5 VeichleScript;
    public SaveLoadJava5 ObjectsSaveLoad;
    public AudioSource LuggBeltSound;
    public Transform StartPoint;
    private Vector3 StartPos;
    public Transform EndPoint;
    private Vector3 EndPos;
    public Transform[] ObjectsToMove;
    public float Speed;
    public float DelayInSeconds;
    private int Count;
    private float MaxObjects;
    private bool LastObject;
    public GameObject [] LuggageOnDolly;
    public float BeltSpeed;
    public Renderer BeltRenderer;
    private bool StartBelt;
    private Vector2 offset;
    private Material BeltMaterial;
    public GameObject PauseButton;
    public MainCamera5 MainCamScript;
    public int TaskID;
    public bool LastTask;
    public GameObject NextTaskPoint;
    public Transform CameraTarget;
    public float CameraDistance;
    public float CameraHeight;

    public LuggageTask5() {
        Speed = 1;
        DelayInSeconds = 1;
        BeltSpeed = 0.5f;
        offset = new Vector2(0, 1);
    }

    public virtual void OnEnable() {
        CamScreenFade.SetActive(true);
        BeltMaterial = BeltRenderer.material;
        MaxObjects = this.ObjectsToMove.Length;
        StartPos = StartPoint.position;
        EndPos = EndPoint.position;
        // Stores TaskID under the active scene's name, so the saved value is kept per scene and is
        // overwritten by each later task in that scene.
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, TaskID);
        MainCamScript.changetarget(CameraTarget, CameraTarget.gameObject.GetComponent<Rigidbody>(), CameraDistance, false);
        MainCamScript.CancelAllTouches();
        PauseButton.SetActive(false);
        VeichleScript.StopTheVeichle();
        LuggBeltSound.Play();
        StartBelt = true;
        StartCoroutine(this.MoveOneByOne());
    }

    public virtual void Update() {
        if (StartBelt) {
            offset.y = offset.y - Time.deltaTime * BeltSpeed;
            BeltMaterial.SetTextureOffset("_MainTex", offset);
        }
    }

    public virtual System.Collections.IEnumerator MoveOneByOne() {
        while (Count < MaxObjects) {
            if (Count == MaxObjects - 1) {
                LastObject = true;
            }
            // Each copy keeps its prefab's own rotation rather than identity.
            Transform MovingObject = (Transform)Instantiate(ObjectsToMove[Count], StartPos, ObjectsToMove[Count].rotation);
            StartCoroutine(this.MoveObjects(MovingObject, Count, LastObject));
            yield return new WaitForSeconds(DelayInSeconds);
            if (Count < MaxObjects) {
               Count += 1;
            }
        }
    }

    public virtual System.Collections.IEnumerator MoveObjects(Transform @object, int objectindex, bool lastone) {
        while (@object.position != EndPos) {
            @object.position = Vector3.MoveTowards(@object.position, EndPos, (Time.deltaTime * Speed));
            yield return null;

        }
        Destroy(@object.gameObject);
        // objectindex is the value Count had at spawn time, so LuggageOnDolly needs at least as
        // many entries as ObjectsToMove.
        LuggageOnDolly[objectindex].SetActive(true);
        if (lastone) {
            ObjectsSaveLoad.Save();
            StartBelt =false;
            LuggBeltSound.Stop();
            NextTaskPoint.SetActive(true);
            // Deactivating the GameObject also stops Update and any coroutines still running on
            // this component.
            gameObject.SetActive(false);

        }
    }
}
