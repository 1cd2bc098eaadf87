/*
 * Runs a timed refuel sequence as a chain of coroutines. Enabling the object fades the screen and
 * starts MoveUp, which raises the pipe; Refuel then fills the progress bar, TankFull shows the
 * full text, and MoveDown lowers the pipe. Each stage starts the next one when it ends, so
 * stopping any stage halts the rest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable] public class RefuelTask5 : MonoBehaviour {

public GameObject CamScreenFade,PauseButton;
public MainCamera5 MainCamScript;
public int TaskID;
public bool LastTask;
public GameObject NextTaskPoint;
public Transform CameraTarget;
public float CameraDistance,CameraHeight;
public Transform FuelPipe,FuelProgressBarT;
public float ProgressBarSpeed=5;
public AudioSource FuelSound;
public GameObject FullText;
	public void OnEnable(){
	CamScreenFade.SetActive(true);
	//save current level
	StartCoroutine(MoveUp());
	}
public IEnumerator Refuel () {
yield return new WaitForSeconds(2f);
FuelSound.Play();
// The loop ends only once the scale passes 1; with ProgressBarSpeed 5, a bar starting at 0 fills
// in about 0.2 seconds.
while(FuelProgressBarT.localScale.x <= 1)
{
Vector3 newscale = FuelProgressBarT.localScale;
newscale.x+=ProgressBarSpeed*Time.deltaTime;
FuelProgressBarT.localScale = newscale;
yield return null;
}
StartCoroutine(TankFull ());
}
public IEnumerator TankFull () {
FullText.SetActive(true);
FuelSound.Stop();
yield return new WaitForSeconds(2f);
StartCoroutine(MoveDown ());
}
public IEnumerator MoveUp()
	{
	// Stores TaskID under the scene name, which is the same key TaskOrganizer5 reads at start to
	// resume from this task.
	PlayerPrefs.SetInt(SceneManager.GetActiveScene().name,TaskID);
	MainCamScript.changetarget(CameraTarget,CameraTarget.gameObject.GetComponent<Rigidbody>(),CameraDistance,false);
	MainCamScript.CancelAllTouches();
	PauseButton.SetActive(false);
	yield return new WaitForSeconds(2f);
	// The pipe rises one unit per second and is clamped at 0.2, so from -1 it takes about 1.2
	// seconds.
	while(FuelPipe.localPosition.y < 0.2f)
		{
		Vector3 newpos = FuelPipe.localPosition;
		newpos.y +=Time.deltaTime*1;
		newpos.y = Mathf.Clamp(newpos.y,-1f,0.2f);
		FuelPipe.localPosition= newpos;
		yield return null;
		}
	StartCoroutine(Refuel ());
	}
		
public IEnumerator MoveDown()
		{
		while(FuelPipe.localPosition.y > -1)
			{
			Vector3 newpos = FuelPipe.localPosition;
			newpos.y -=Time.deltaTime*1;
			newpos.y = Mathf.Clamp(newpos.y,-1f,0.2f);
			FuelPipe.localPosition= newpos;
			yield return null;
			}
		yield return new WaitForSeconds (2f);
		NextTaskPoint.SetActive(true);
		gameObject.SetActive(false);
		}
	}
