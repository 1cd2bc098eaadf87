/*
 * Raises and lowers a barrier arm as objects tagged veichle or trailer pass through this trigger.
 * Entry and exit counts are compared so that the arm closes only once every entry has a matching
 * exit. Opening and closing run as coroutines that share the opening and closing flags. Starting
 * one clears the other's flag, and that flag is the only thing that ends the other's rotation
 * loop.
 */
using System.Collections;
using UnityEngine;

public class Barrier5 : MonoBehaviour
{
    public Transform barrier;
    public Vector3 direction;
    public float speed;
    private bool opening;
    private bool closing;
    private int EnterCount;
    private int ExitCount;

    public Barrier5()
    {
        this.speed = 40;
    }

    public virtual void OnTriggerEnter(Collider coll)
    {
        if (((coll.gameObject.tag == "veichle") || (coll.gameObject.tag == "trailer")))
        {
            EnterCount++;
            // Opening targets the negated direction angles. While the arm is already opening, the
            // opening flag makes any further call return at once.
            StartCoroutine(openit(Quaternion.Euler(-direction)));
        }
    }

    public virtual void OnTriggerExit(Collider coll)
    {
        if (((coll.gameObject.tag == "veichle") || (coll.gameObject.tag == "trailer")))
        {
            ExitCount++;
            if (EnterCount == ExitCount)
            {
                // Closing rotates the arm back to zero local rotation.
                StartCoroutine(closeit(Quaternion.Euler(Vector3.zero)));
            }
        }
    }

    public virtual IEnumerator closeit(Quaternion rot)
    {
        if (this.closing)
        {
            yield break;
        }
        this.opening = false;
        this.closing = true;
        while (this.closing)
        {
            // RotateTowards moves at most speed degrees per second, so with the default of 40 a
            // 90-degree swing takes about 2.25 seconds. The loop keeps running after the arm
            // arrives until openit clears the flag.
            this.barrier.localRotation = Quaternion.RotateTowards(this.barrier.localRotation, rot, this.speed * Time.deltaTime);
            yield return null;
        }
        this.closing = false;
    }

    public virtual IEnumerator openit(Quaternion rot)
    {
        if (this.opening)
        {
            yield break;
        }
        this.closing = false;
        this.opening = true;
        while (this.opening)
        {
            this.barrier.localRotation = Quaternion.RotateTowards(this.barrier.localRotation, rot, this.speed * Time.deltaTime);
            yield return null;
        }
        this.opening = false;
    }
}
