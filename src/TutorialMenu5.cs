/*
 * Steps through the tutorial screens with a next button, playing a sound and animation before each
 * change. Touch input is blocked from the tap until the screen has switched. A tap past the fourth
 * screen starts the game through TaskOrganizerScript and hides the tutorial.
 */
using System.Collections;
using UnityEngine;

public class TutorialMenu5 : MonoBehaviour
{
    public Camera ControlsCam;
    public TaskOrganizerFreeMode5 TaskOrganizerScript;
    public GameObject[] AllScreens;
    public GameObject NextScreenButt;
    public Collider NextScreenButtColl;
    public Animation NextScreenButtAnim;
    public AudioSource ButtonSound;
    private bool TouchEnabled = true;
    private int CurrentScreen;

    public void Update()
    {
        if (!TouchEnabled)
        {
            return;
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began && hit.collider == NextScreenButtColl)
            {
                StartCoroutine(ChangeScreen(CurrentScreen + 1));
            }
        }
    }

    public IEnumerator ChangeScreen(int NewScreen)
    {
        // Blocking touch here stops repeated taps during the animation from skipping screens.
        TouchEnabled = false;
        ButtonSound.Play();
        NextScreenButtAnim.Play();
        yield return new WaitForSeconds(NextScreenButtAnim.clip.length);
        // Screens are indices 0 to 3, so AllScreens needs at least four entries. The fourth tap
        // reaches 4 and starts the game, which leaves touch disabled.
        if (NewScreen > 3)
        {
            TaskOrganizerScript.StartTheGame();
            gameObject.SetActive(false);
        }
        else if (NewScreen <= 3)
        {
            AllScreens[CurrentScreen].SetActive(false);
            AllScreens[NewScreen].SetActive(true);
            CurrentScreen = NewScreen;
            TouchEnabled = true;
        }
    }
}
