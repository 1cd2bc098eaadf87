/*
 * Fades a renderer's material from a partial alpha to clear whenever the object is enabled, then
 * deactivates the object so that enabling it again replays the fade.
 */
using UnityEngine;
using System.Collections;

public class CamScreenFade : MonoBehaviour {
	
	
	float fadeSpeed = 0.3f;


	void OnEnable () {
		Color StartColor = gameObject.GetComponent<Renderer>().material.color;
		StartColor.a = 0.598f;
		gameObject.GetComponent<Renderer>().material.color = StartColor;
		StartCoroutine (FadeToClear());
	}
	
	public IEnumerator FadeToClear () {
		// Fade the colour of the texture to transparent.
		while (gameObject.GetComponent<Renderer>().material.color.a > 0) 
		{
			// Alpha falls by fadeSpeed per second, so from 0.598 at 0.3 per second the material is
			// clear after about two seconds.
			gameObject.GetComponent<Renderer>().material.color = new Color(gameObject.GetComponent<Renderer>().material.color.r, gameObject.GetComponent<Renderer>().material.color.g, gameObject.GetComponent<Renderer>().material.color.b, gameObject.GetComponent<Renderer>().material.color.a- fadeSpeed * Time.deltaTime) ;
			yield return null;
		}
		gameObject.SetActive(false);
	}

	public void FadeToBlack () {
	
	}
}
