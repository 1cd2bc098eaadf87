/*
 * Turns on six assigned GameObjects once, when the component starts.
 */
using UnityEngine;

[System.Serializable]
public class EnableWheelcollidersTeldetix : MonoBehaviour 
{
	public GameObject wheelcollider1;
	public GameObject wheelcollider2;
	public GameObject wheelcollider3;
	public GameObject wheelcollider4;
	public GameObject wheelcollider5;
	public GameObject wheelcollider6;
	
	public virtual void Start ()
    {
         // Every field must be assigned, because an unassigned one throws and leaves the objects
         // after it unchanged.
         wheelcollider1.SetActive(true);
         wheelcollider2.SetActive(true);
         wheelcollider3.SetActive(true);
         wheelcollider4.SetActive(true);
         wheelcollider5.SetActive(true);
         wheelcollider6.SetActive(true);
    }
}
