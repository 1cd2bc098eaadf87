/*
 * Opens the pause menu when its collider is tapped. It shows the menu, hides the AI cars and stops
 * the player vehicle. Outside free mode it also moves the task info message into the menu, then
 * hides its own button object. DoSetting supplies the car script and the message, and re-enabling
 * this component restarts the vehicle.
 */
using UnityEngine;

public class PauseMenuButton5 : MonoBehaviour
{
    public bool FreeMode;
    public GameObject PauseMenu;
    public GameObject TaskInfoMsgBox;
    public Transform TaskInfoMsgPos;
    public GameObject AICars;
    public GameObject ThisObject;
    public Collider ThisCollider;
    public Camera controlscam;
    public MainCamera5 MainCamScript;
    private PlayerCar5 PlayerCarScript;
    private GameObject TaskInfoMessage;

    public void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Ray ray = controlscam.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 10) && touch.phase == TouchPhase.Began && hit.collider == ThisCollider)
            {
                DoWork();
            }
        }
    }

    private void DoWork()
    {
        PauseMenu.SetActive(true);
        AICars.SetActive(false);
        if (PlayerCarScript)
        {
            PlayerCarScript.StopTheVeichle();
        }
        if (!FreeMode)
        {
            TaskInfoMsgBox.SetActive(false);
            // The message is reparented under the pause menu so that it shows and hides with it,
            // then placed at TaskInfoMsgPos.
            TaskInfoMessage.transform.parent = PauseMenu.transform;
            TaskInfoMessage.transform.position = TaskInfoMsgPos.position;
            TaskInfoMessage.SetActive(true);
        }
        ThisObject.SetActive(false);
    }

    public void DoSetting(PlayerCar5 carscript, GameObject taskinfo)
    {
        // A null argument leaves the earlier value in place, so a caller can update just one of
        // the two.
        if (carscript)
        {
            PlayerCarScript = carscript;
        }
        if (taskinfo)
        {
            TaskInfoMessage = taskinfo;
        }
    }

    public void OnEnable()
    {
        if (PlayerCarScript)
        {
            StartCoroutine(PlayerCarScript.StartTheVeichle());
        }
    }
}
