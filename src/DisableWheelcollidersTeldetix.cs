/*
 * Turns off six assigned GameObjects once, when the component starts.
 */
using UnityEngine;

[System.Serializable]
public class DisableWheelcollidersTeldetix : MonoBehaviour 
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
         wheelcollider1.SetActive(false);
         wheelcollider2.SetActive(false);
         wheelcollider3.SetActive(false);
         wheelcollider4.SetActive(false);
         wheelcollider5.SetActive(false);
         wheelcollider6.SetActive(false); 
	}
}
