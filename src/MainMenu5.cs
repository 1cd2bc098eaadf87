/*
 * Runs the touch-driven main menu. On enable it reads SavedLevel to decide whether Continue works.
 * Update casts a ray from MainCam for each new touch and sends it to a button action. ChangeScreen
 * plays the button's animation, then slides the camera between the main and settings positions.
 * LoadingNew shows the loading sign and loads a scene. TouchEnabled blocks input while either
 * coroutine runs, so taps cannot start overlapping transitions.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class MainMenu5 : MonoBehaviour
{
	public Collider SettingsButtColl;

	public Animation SettingsButtAnimation;

	public Collider ContinueButtColl;

	public Animation ContinueButtAnimation;

	public Collider PlayButtColl;

	public Animation PlayButtAnimation;

	public Collider BackButtColl;

	public Animation BackButtAnimation;

	public AudioSource ButtonSound;

	public Texture ContButtNewTexure;

	public GameObject LoadLevelSign;

	public GameObject SettingsMenu;

	public Transform SettingsMenuPosObj;

	public Transform MainMenuPosObj;

	public float MovingSpeed = 10f;

	public Collider FacebookButtColl;

	public Collider TwitterButtColl;

	public Collider RateButtColl;

	public Collider QuitButtColl;

	public Camera MainCam;

	public Transform MainCamT;

	private bool TouchEnabled;

	private bool CamMoving;

	private bool CanContinue;

	private int LevelToContinue;

	public MainMenu5()
	{
		TouchEnabled = true;
	}

	public virtual void OnEnable()
	{
		// PauseMenu5 sets Restart to 1 for a free mode restart. Returning here clears it.
		PlayerPrefs.SetInt("Restart", 0);
		if (PlayerPrefs.HasKey("SavedLevel"))
		{
			CanContinue = true;
			// The stored value is a build index, written by LevelComplete5 or PauseMenu5.
			LevelToContinue = PlayerPrefs.GetInt("SavedLevel", 0);
		}
		else if (!PlayerPrefs.HasKey("SavedLevel"))
		{
			CanContinue = false;
			// With no save, the Continue button only changes texture. Its collider still takes
			// touches, but CanContinue is false, so nothing loads.
			ContinueButtColl.gameObject.GetComponent<Renderer>().material.mainTexture = ContButtNewTexure;
		}
		PlayerPrefs.Save();
	}

	public virtual void Update()
	{
		if (!TouchEnabled)
		{
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = MainCam.ScreenPointToRay(touch.position);
			RaycastHit hitInfo = default(RaycastHit);
			if (!Physics.Raycast(ray, out hitInfo, 10f))
			{
				continue;
			}
			if (touch.phase == TouchPhase.Began)
			{
				if (hitInfo.collider == SettingsButtColl)
				{
					StartCoroutine(ChangeScreen(SettingsButtAnimation, SettingsMenuPosObj.position));
				}
				else if (hitInfo.collider == ContinueButtColl)
				{
					if (CanContinue)
					{
						StartCoroutine(LoadingNew(ContinueButtAnimation, LevelToContinue));
					}
				}
				else if (hitInfo.collider == PlayButtColl)
				{
					// Play always starts at build index 29, whatever was saved.
					StartCoroutine(LoadingNew(PlayButtAnimation, 29));
				}
				else if (hitInfo.collider == BackButtColl)
				{
					StartCoroutine(ChangeScreen(BackButtAnimation, MainMenuPosObj.position));
				}
				else if (hitInfo.collider == FacebookButtColl)
				{
					Application.OpenURL("https://social.example/pages/gamestudio");
				}
				else if (hitInfo.collider == TwitterButtColl)
				{
					Application.OpenURL("https://microblog.example/gamestudio");
				}
				else if (hitInfo.collider == RateButtColl)
				{
					Application.OpenURL("https://store.example/apps/details?id=com.gamestudio.drivesimulator");
				}
				else if (hitInfo.collider == QuitButtColl)
				{
					ExitGame();
				}
			}
		}
	}

	public virtual IEnumerator ChangeScreen(Animation animation, Vector3 NextPosition)
	{
		TouchEnabled = false;
		ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		// MoveTowards lands exactly on the target once it is within one step, so this exact
		// comparison does end the loop.
		while (MainCamT.position != NextPosition)
		{
			MainCamT.position = Vector3.MoveTowards(MainCamT.position, NextPosition, Time.deltaTime * MovingSpeed);
			yield return null;
		}
		// Input comes back only after the camera has arrived, not when the animation ends.
		TouchEnabled = true;
	}

	public virtual IEnumerator LoadingNew(Animation animation, int LevelToLoad)
	{
		// Never set back to true here, since a new scene replaces this one.
		TouchEnabled = false;
		LoadLevelSign.SetActive(true);
		ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}


    public virtual void ExitGame()
    {
        // Saves preferences before quitting, so values set but not yet written are kept.
        PlayerPrefs.Save();
        Application.Quit();
    }

}
