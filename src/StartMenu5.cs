/*
 * Shows the start menu until the play button is tapped. A tap plays the button's sound and
 * animation, waits for the clip's length, then opens TaskToOpen and hides the menu. The static
 * MainCamera5.menuopen flag stays true while this component is enabled.
 */
using System.Collections;
using UnityEngine;

public class StartMenu5 : MonoBehaviour
{
    public MainCamera5 MainCamScript;
    public GameObject TaskToOpen;
    public GameObject ThisGameObject;
    public Collider PlayButtonColl;
    public Animation PlayButtonAnimation;
    public AudioSource PlayButtonSound;
    public Camera ControlsCam;

    public void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = ControlsCam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began && hit.collider == PlayButtonColl)
            {
                // Nothing blocks further taps during the wait, so each new tap starts another
                // coroutine.
                StartCoroutine(AllDone());
            }
        }
    }

    public IEnumerator AllDone()
    {
        PlayButtonSound.Play();
        PlayButtonAnimation.Play();
        yield return new WaitForSeconds(PlayButtonAnimation.clip.length);
        TaskToOpen.SetActive(true);
        ThisGameObject.SetActive(false);
    }

    public void OnEnable()
    {
        MainCamera5.menuopen = true;
    }

    public void OnDisable()
    {
        MainCamera5.menuopen = false;
    }
}
