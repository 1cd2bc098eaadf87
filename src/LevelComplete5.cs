/*
 * Shown when a level is finished. On enable it records the current scene as done in PlayerPrefs,
 * keeps a key for the next level, stores the level to continue, and sets MainCamera5.menuopen
 * until it is disabled. Update casts a ray from ControlsCam for each touch, up to 10 units. A new
 * touch on a button plays its animation and sound, then loads a scene by build index.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class LevelComplete5 : MonoBehaviour
{
	public GameObject AICars;

	public Camera ControlsCam;

	public MainCamera5 MainCamScript;

	public bool LastLevel;

	public AudioSource ButtonSound;

	public GameObject NextLevelButt;

	public Collider NextLevButtColl;

	public Animation NextLevButtAnimation;

	public GameObject HomeButt;

	public Collider HomeButtColl;

	public Animation HomeButtAnimation;

	public GameObject freeModeButt;

	public Collider freeModeButtColl;

	public Animation freeModeButtAnimation;

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Ray ray = ControlsCam.ScreenPointToRay(touch.position);
			RaycastHit hitInfo = default(RaycastHit);
			if (!Physics.Raycast(ray, out hitInfo, 10f))
			{
				continue;
			}
			if (touch.phase == TouchPhase.Began)
			{
				if (hitInfo.collider == NextLevButtColl)
				{
					if (!LastLevel)
					{
						// A normal level moves on to the next build index. The last level and the
						// free mode button both go to build index 29.
						StartCoroutine(LoadingNew(NextLevButtAnimation, SceneManager.GetActiveScene().buildIndex + 1));
					}
					else if (LastLevel)
					{
						StartCoroutine(LoadingNew(NextLevButtAnimation, 29));
					}
				}
				else if (hitInfo.collider == HomeButtColl)
				{
					StartCoroutine(LoadingNew(HomeButtAnimation, 0));
				}
				else if (hitInfo.collider == freeModeButtColl)
				{
					StartCoroutine(LoadingNew(freeModeButtAnimation, 29));
				}
			}
		}
	}

	public virtual IEnumerator LoadingNew(Animation animation, int LevelToLoad)
	{
		// Saved here because the scene load follows right after the animation.
		PlayerPrefs.Save();
		ButtonSound.Play();
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		SceneManager.LoadScene(LevelToLoad);
	}

	public virtual void OnEnable()
	{
		MainCamera5.menuopen = true;
		// ModeMenu5 counts a level as completed when this value is 20 or its DoneOnce flag is 1,
		// and both are written here.
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 20);
		PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "DoneOnce", 1);
		int NextLevel = SceneManager.GetActiveScene().buildIndex + 1;
		// In the scene at build index 4, this builds the key "Level 5" and SavedLevel becomes 5.
		// ModeMenu5 looks levels up by object name, so the key only unlocks an object named that
		// way.
		string NextLevelName = "Level " + NextLevel;
		if (LastLevel)
		{
			PlayerPrefs.SetInt("SavedLevel", 29);
		}
		else if (!LastLevel)
		{
			// The HasKey check keeps an existing value, such as an earlier 20, from being reset to
			// 0.
			if (!PlayerPrefs.HasKey(NextLevelName))
			{
				PlayerPrefs.SetInt(NextLevelName, 0);
			}
			PlayerPrefs.SetInt("SavedLevel", NextLevel);
		}
		PlayerPrefs.Save();
	}

	public virtual void OnDisable()
	{
		MainCamera5.menuopen = false;
	}
}
