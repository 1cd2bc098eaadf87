/*
 * When the magnet's bottom touches an object tagged liftsensor, it attaches that sensor's parent
 * to the hook and shows a message for two seconds. For a container loader, it then switches on the
 * forward and back sensors.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CraneMagnetBottom5 : MonoBehaviour
{
	public Transform MainHookT;
	
	public GameObject MessageBox;
	public GameObject MessageBoxText;
	
	public AudioClip HitSound;
	
	//FOR CONTAINER LOADER TASK
	[Header("Is This ContainerLoader? Tick & Supply The Sensors")]
	public bool ContainerLoader;
	public GameObject FwdSensor;
	public GameObject BackSensor;
	
	public virtual void OnTriggerEnter (Collider collision)
	{
		if (collision.gameObject.tag == "liftsensor")
		{
			// The sensor's parent is the load, and that parent's second child (index 1) is its
			// fake rope, so the load needs at least two children.
			StartCoroutine(AllDone(collision.gameObject, collision.transform.parent, collision.transform.parent.GetChild(1).gameObject));
		}
	}
	
	public virtual IEnumerator AllDone (GameObject GuideMark, Transform MainObject, GameObject FakeRope)
	{
		FakeRope.SetActive(true);
		GuideMark.SetActive(false);
		MainObject.parent = MainHookT;
		MessageBox.SetActive(true);
		MessageBoxText.SetActive(true);
		yield return new WaitForSeconds(2);
		MessageBox.SetActive(false);
		MessageBoxText.SetActive(false);
		if (ContainerLoader == true)//FOR CONTAINER LOADER TASK
		{
			FwdSensor.SetActive(true);
			BackSensor.SetActive(true);
		}
	}
}
