/*
 * Each time the component is enabled, shows MessageBox and Message for two seconds and then hides
 * both.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ShowMessage5 : MonoBehaviour
{
	public GameObject MessageBox;
	public GameObject Message;
	
	public virtual void OnEnable()
	{
        StartCoroutine(showmessage());
	}
	
	IEnumerator showmessage()
	{
		MessageBox.SetActive(true);
		Message.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		MessageBox.SetActive(false);
		Message.SetActive(false);
	}
}
