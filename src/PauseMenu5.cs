/*
 * Runs the in-game pause menu. Update sends each new touch to settings, home, restart, free mode
 * or close. DoWork(true) opens the settings menu. DoWork(false) closes the pause menu, turns the
 * AI cars and the pause button back on, and clears MainCamera5.menuopen. LoadingNewLevel writes
 * SavedLevel and, in free mode, the Restart flag and the player's position, then loads a scene
 * after the button animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class PauseMenu5 : MonoBehaviour
{
	public MainCamera5 MainCamScript;

	public bool FreeMode;

	public GameObject AllPosCheckTriggers;

	public PosCheck_ModeMenuTrig5 SavePosition;

	public GameObject AICars;

	public Camera controlscam;

	public GameObject PauseMenuButt;

	public GameObject ThisMenu;

	public AudioSource AudioSound;

	public AudioClip ButtonSoundClip;

	public AudioClip MenuSoundClip;

	public Collider CloseButtColl;

	public Animation CloseButtAnimation;

	public GameObject SettingsMenu;

	public Collider SettingsMenuButtColl;

	public Animation SettingsMenuButtAnimation;

	public Collider HomeButtColl;

	public Animation HomeButtAnimation;

	public Collider RestartButtColl;

	public Animation RestartButtAnimation;

	public GameObject freeModeButt;

	public Collider freeModeButtColl;

	public Animation freeModeButtAnimation;

	private int taskID;

	public virtual void Start()
	{
		// In free mode the free mode button is hidden, leaving only the other exits.
		if (FreeMode)
		{
			freeModeButt.SetActive(false);
		}
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = controlscam.ScreenPointToRay(touch.position);
			RaycastHit hitInfo = default(RaycastHit);
			if (!Physics.Raycast(ray, out hitInfo, 10f))
			{
				continue;
			}
			if (touch.phase == TouchPhase.Began)
			{
				if (hitInfo.collider == SettingsMenuButtColl)
				{
					StartCoroutine(DoWork(true));
				}
				else if (hitInfo.collider == HomeButtColl)
				{
					StartCoroutine(LoadingNewLevel(HomeButtAnimation, 0, false));
				}
				else if (hitInfo.collider == RestartButtColl)
				{
					// Restart reloads the current build index and passes restart as true, which
					// only matters in free mode.
					StartCoroutine(LoadingNewLevel(RestartButtAnimation, SceneManager.GetActiveScene().buildIndex, true));
				}
				else if (hitInfo.collider == freeModeButtColl)
				{
					StartCoroutine(LoadingNewLevel(freeModeButtAnimation, 29, false));
				}
				else if (hitInfo.collider == CloseButtColl)
				{
					StartCoroutine(DoWork(false));
				}
			}
		}
	}

	private IEnumerator DoWork(bool enablesettings)
	{
		// The button clip plays for the tap. Each branch puts the menu clip back before hiding
		// this menu.
		AudioSound.clip = ButtonSoundClip;
		AudioSound.Play();
		if (enablesettings)
		{
			SettingsMenuButtAnimation.Play();
			yield return new WaitForSeconds(SettingsMenuButtAnimation.clip.length);
			SettingsMenu.SetActive(true);
			AudioSound.clip = MenuSoundClip;
			ThisMenu.SetActive(false);
		}
		else if (!enablesettings)
		{
			CloseButtAnimation.Play();
			yield return new WaitForSeconds(CloseButtAnimation.clip.length);
			PauseMenuButt.SetActive(true);
			AICars.SetActive(true);
			AudioSound.clip = MenuSoundClip;
			MainCamera5.menuopen = false;
			// Done last, because if ThisMenu is the object running this coroutine, deactivating it
			// stops the coroutine.
			ThisMenu.SetActive(false);
		}
	}

	public virtual IEnumerator LoadingNewLevel(Animation animation, int LevelToLoad, bool restart)
	{
		// Every exit saves the current scene as SavedLevel, so MainMenu5's Continue returns to it.
		PlayerPrefs.SetInt("SavedLevel", SceneManager.GetActiveScene().buildIndex);
		if (FreeMode)
		{
			// Leaving free mode without a restart records the position and Restart 0. A restart
			// only sets Restart to 1.
			if (!restart)
			{
				PlayerPrefs.SetInt("Restart", 0);
				AllPosCheckTriggers.SetActive(true);
				SavePosition.SetPosAndRot();
			}
			else if (restart)
			{
				PlayerPrefs.SetInt("Restart", 1);
			}
		}
		PlayerPrefs.Save();
		// Plays whatever clip AudioSound holds, which is normally MenuSoundClip.
		AudioSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}
}
