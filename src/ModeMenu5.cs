/*
 * Level-select menu. On enable it marks each level object unlocked or locked by whether
 * PlayerPrefs has a key with that object's name, shows completed and locked logos, and counts
 * progress. It also halts the player's vehicle. A touch on an unlocked object saves the player's
 * position and loads the scene with that object's name. The close button brings back the mode
 * button and hides this menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class ModeMenu5 : MonoBehaviour
{
	public PlayerCar5 PlayerCarScript;

	public GameObject[] AllLevels;

	private int AllLevelsLength;

	/// <summary>
	/// Both arrays line up by index with AllLevels and must be at least as long.
	/// </summary>
	public GameObject[] CompletedLogos;

	public GameObject[] LockedLogos;

	private int Progress;

	public TextMesh ProgressText;

	public GameObject ThisModeMenu;

	public Collider CloseButtColl;

	public Animation CloseButtAnimation;

	public GameObject ModeMenuButt;

	public Camera controlscam;

	public AudioSource AudioSound;

	public AudioClip ButtonSoundClip;

	public AudioClip MenuSoundClip;

	public GameObject AllPosCheckTriggers;

	public PosCheck_ModeMenuTrig5 SavePosition;

	public virtual void OnEnable()
	{
		AllLevelsLength = AllLevels.Length;
		Progress = 0;
		for (int i = 0; i < AllLevels.Length; i++)
		{
			if (PlayerPrefs.HasKey(AllLevels[i].name))
			{
				AllLevels[i].tag = "unlocked";
				// Completion needs either value, so a level stays counted as done even if its
				// score key is later overwritten but the DoneOnce flag is still 1.
				if (PlayerPrefs.GetInt(AllLevels[i].name, 0) == 20 || PlayerPrefs.GetInt(AllLevels[i].name + "DoneOnce", 0) == 1)
				{
					CompletedLogos[i].SetActive(true);
					Progress++;
				}
			}
			else if (!PlayerPrefs.HasKey(AllLevels[i].name))
			{
				AllLevels[i].tag = "locked";
				LockedLogos[i].SetActive(true);
			}
		}
		// With 3 of 10 levels completed, this shows "Progress : 3 / 10".
		ProgressText.text = "Progress : " + Progress + " / " + AllLevels.Length;
		// The first level is always playable, even with no key. This runs after the loop, so it is
		// not counted as completed.
		AllLevels[0].tag = "unlocked";
		LockedLogos[0].SetActive(false);
		PlayerCarScript.StopTheVeichle();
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
				// The tag is checked before the close button, so any touched collider tagged
				// unlocked starts a load.
				if (hitInfo.collider.gameObject.tag == "unlocked")
				{
					// The scene is loaded by the touched object's name, not by build index.
					StartCoroutine(LoadingNewLevel((Animation)hitInfo.collider.gameObject.GetComponent(typeof(Animation)), hitInfo.collider.gameObject.name));
				}
				else if (hitInfo.collider == CloseButtColl)
				{
					StartCoroutine(CloseThis());
				}
			}
		}
	}

	private IEnumerator LoadingNewLevel(Animation animation, string LevelToLoad)
	{
		AllPosCheckTriggers.SetActive(true);
		SavePosition.SetPosAndRot();
		// Plays whatever clip AudioSound holds at that moment.
		AudioSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}

	private IEnumerator CloseThis()
	{
		// Switches to the button clip for this tap, then back to the menu clip before the menu
		// hides.
		AudioSound.clip = ButtonSoundClip;
		AudioSound.Play();
		CloseButtAnimation.Play();
		yield return new WaitForSeconds(CloseButtAnimation.clip.length);
		ModeMenuButt.SetActive(true);
		AudioSound.clip = MenuSoundClip;
		ThisModeMenu.SetActive(false);
	}
}
