/*
 * Waits until four colliders with the loader tag are inside this trigger, then stops the vehicle.
 * It then spawns each prefab in ObjectsToMove at StartPoint, one every DelayInSeconds, and slides
 * each one to EndPoint. For luggage, a belt texture scrolls meanwhile, and each arriving item
 * turns on the matching dolly piece. When the last spawned item arrives, the belt stops and the
 * vehicle is restarted. Count and LastObject are shared between the spawning loop and the per-item
 * coroutines.
 */
using System;
using UnityEngine;

[Serializable]
public class JobCompPassLugg5 : MonoBehaviour
{
    public CarTask5 CarTaskScript;
    public PlayerCar5 VeichleScript;
    private string TagToCheck;
    private int CollisionCount;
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
    public bool LuggageLoader;
    public GameObject [] LuggageOnDolly;
    public float BeltSpeed;
    public Renderer BeltRenderer;
    private bool StartBelt;
    private Vector2 offset;
    private Material BeltMaterial;

    public JobCompPassLugg5() {
        Speed = 1;
        DelayInSeconds = 1;
        BeltSpeed = 0.5f;
        offset = new Vector2(0, 1);
    }

    public virtual void Start() {
        if (LuggageLoader) {
            // LuggageLoader picks which tag counts toward the four-collider check in
            // OnTriggerEnter.
            TagToCheck = "luggageloader";
        }
        else if (!LuggageLoader) {
            TagToCheck = "passengerloader";
        }
        // Renderer.material gives this renderer its own material instance, so scrolling its offset
        // does not affect other users of the shared material.
        BeltMaterial = BeltRenderer.material;
        MaxObjects = this.ObjectsToMove.Length;
        StartPos = StartPoint.position;
        EndPos = EndPoint.position;
    }

    public virtual void Update() {
        if (StartBelt) {
            // The offset starts at 1 and drops by BeltSpeed per second. With 0.5 it reaches 0
            // after two seconds, which is one full texture length.
            offset.y = offset.y - Time.deltaTime * BeltSpeed;
            BeltMaterial.SetTextureOffset("_MainTex", offset);
        }
    }

    public virtual void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == TagToCheck) {
            CollisionCount++;
            if (CollisionCount == 4 && Count < MaxObjects) {
                this.AllDone();
            }
        }
    }

    public virtual void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == TagToCheck) {
            CollisionCount--;
        }
    }

    private void AllDone() {
        VeichleScript.StopTheVeichle();
        if (LuggageLoader) {
            StartBelt = true;
        }
        StartCoroutine(this.MoveOneByOne());
    }

    public virtual System.Collections.IEnumerator MoveOneByOne() {

        while (Count < MaxObjects) {
            // With three prefabs, LastObject becomes true when Count is 2, so only the third
            // item's coroutine receives lastone as true.
            if (Count == MaxObjects - 1) {
                LastObject = true;
            }
            Transform MovingObject = (Transform)Instantiate(ObjectsToMove[Count], StartPos, Quaternion.identity);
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
        if (LuggageLoader) {
            LuggageOnDolly[objectindex].SetActive(true);
        }
        if (lastone) {
            StartBelt =false;
            StartCoroutine(VeichleScript.StartTheVeichle());
        }
    }
}
