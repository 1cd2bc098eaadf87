/*
 * Runs a settings panel in which the tapped collider's index picks an action. Indices 0 to 2
 * choose a steering mode saved as SteerID, 3 toggles muting, and 4 plays the close animation and
 * returns to the pause menu. While the panel is enabled outside the main menu, game controls are
 * disabled through either the connected task or the free-mode organizer, and they are re-enabled
 * when the panel closes.
 */
using System.Collections;
using UnityEngine;

public class SettingsMenu5 : MonoBehaviour
{
    public bool InsideMainMenu;
    public bool FreeMode;
    public MainCamera5 MainCamScript;
    public GameObject ConnectedTask;
    public TaskOrganizerFreeMode5 TaskOrganizerFreeModeScript;
    public GameObject ThisMenu;
    public GameObject PauseMenu;
    /// <summary>
    /// AllColliders and AllTickMarks are matched by index. The tick mark at an index shows whether
    /// that option is active.
    /// </summary>
    public Collider[] AllColliders;
    public GameObject[] AllTickMarks;
    private int ActiveSteer;
    public Animation CloseButtAnimation;
    public AudioSource ButtonSound;
    public Camera ControlsCam;

    public void Start()
    {

    }

    public void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began)
            {
                for (int j = 0; j < AllColliders.Length; j++)
                {
                    if (hit.collider == AllColliders[j])
                    {
                        StartCoroutine(DoWork(j));
                    }
                }
            }
        }
    }

    public IEnumerator DoWork(int steerno)
    {
        if (steerno <= 2)
        {
            // The previous mode's tick is cleared before the new one is shown. Tapping the active
            // mode hides and then shows the same tick.
            AllTickMarks[ActiveSteer].SetActive(false);
            PlayerPrefs.SetInt("SteerID", steerno);
            AllTickMarks[steerno].SetActive(true);
            ActiveSteer = steerno;
        }
        else if (steerno == 3)
        {
            // Only exact volumes of 1 and 0 are toggled. Any other volume leaves both the volume
            // and the tick unchanged.
            if (AudioListener.volume == 1)
            {
                AudioListener.volume = 0;
                AllTickMarks[steerno].SetActive(true);
            }
            else if (AudioListener.volume == 0)
            {
                AudioListener.volume = 1;
                AllTickMarks[steerno].SetActive(false);
            }
        }
        else if (steerno == 4)
        {
            ButtonSound.Play();
            CloseButtAnimation.Play();
            // Menus switch only after the close animation finishes. Inside the main menu, nothing
            // else is switched here.
            yield return new WaitForSeconds(CloseButtAnimation.clip.length);
            if (!InsideMainMenu)
            {
                PauseMenu.SetActive(true);
                ThisMenu.SetActive(false);
            }
        }
        // Saving runs for every action, including mute and close, which change no saved
        // preference.
        PlayerPrefs.Save();
    }

    public void OnEnable()
    {
        // Mode 0 is the default when no mode has been saved.
        ActiveSteer = PlayerPrefs.GetInt("SteerID", 0);
        if (!InsideMainMenu)
        {
            if (!FreeMode)
            {
                // SendMessage calls a method named DisableControls on the task object.
                ConnectedTask.SendMessage("DisableControls");
            }
            else
            {
                if (FreeMode)
                {
                    TaskOrganizerFreeModeScript.DisableControls();
                }
            }
        }
        AllTickMarks[ActiveSteer].SetActive(true);
    }

    public void OnDisable()
    {
        if (!InsideMainMenu)
        {
            if (!FreeMode)
            {
                ConnectedTask.SendMessage("EnableControls");
            }
            else
            {
                if (FreeMode)
                {
                    TaskOrganizerFreeModeScript.EnableControls();
                }
            }
        }
    }
}
