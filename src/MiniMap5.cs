/*
 * Runs a corner minimap camera that follows the player car and that a tap can expand into a large,
 * draggable map. Start sizes the minimap to a pixel-square viewport in the top-right corner and
 * moves a tap collider over it. Update does nothing until EnableAll supplies the car and one
 * target. While the map is small, an icon points from the car toward the target. InCameraRange,
 * driven by MiniMapTarget5, pins the icon on the target once the target is visible. Tapping the
 * collider expands the map and tapping the close button restores the saved viewport.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniMap5 : MonoBehaviour
{
    public Camera controlscam;
    public MainCamera5 maincamscript;
    Transform PlayerCar;
    public Camera minicam;
    public Transform minicamT;
    public GameObject minicamcollobj;
    public Collider minicamcollobjcoll;
    public Transform minicamcollobjT;
    public GameObject minicammask;
    public GameObject minicamoutline;
    public GameObject minicamborderline;
    Rect savedrect;
    float savedsize;
    bool fullscreen;
    float distance;
    public GameObject closebuttonGO;
    public Transform closebuttonT;
    public Collider closebuttoncoll;
    Transform TargetIcon;
    Vector3 TargetIconPos;
    Transform InCarIconParent;
    Transform InCarIconChild;
    bool CamCanSee;

    public virtual void Start()
    {
        float TotalSize = 0.333f;
        // The height is a third of the screen and the width is that pixel count as a fraction of
        // the screen width. At 1920x1080 this gives 359.64 px, so the width is 0.187 and the rect
        // starts at x 0.803, y 0.657.
        float ReSizeCamRect = Screen.height * TotalSize;
        float CalculatedWidth = ReSizeCamRect / Screen.width;
        float XValue = (0.99f) - CalculatedWidth;
        float YValue = (0.99f) - TotalSize;
        minicam.rect = new Rect(XValue, YValue, CalculatedWidth, TotalSize);
        // Saved so that closing the expanded map restores exactly this size and viewport.
        savedsize = minicam.orthographicSize;
        savedrect = minicam.rect;

        // Only x and y are swapped for the minimap's viewport centre, so the depth from the
        // controls camera is kept and the collider stays in raycast range.
        Vector3 CollPos = controlscam.WorldToViewportPoint(minicamcollobjT.position);
        CollPos.x = minicam.rect.center.x; CollPos.y = minicam.rect.center.y;
        minicamcollobjT.position = controlscam.ViewportToWorldPoint(CollPos);
    }

    public virtual void Update()
    {
        // PlayerCar stays null until EnableAll runs, so no input is read before then.
        if (!PlayerCar) return;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            Ray ray = controlscam.ScreenPointToRay(t.position);
            RaycastHit hit = new RaycastHit();

            // Rays go at most 10 units from the controls camera, and only touches that began this
            // frame count.
            if (Physics.Raycast(ray, out hit, 10) && t.phase == TouchPhase.Began)
            {
                if (!fullscreen)
                {
                    if (hit.collider == minicamcollobjcoll)
                    {
                        MainCamera5.minimapfing = true;
                        minicammask.SetActive(false);
                        minicamoutline.SetActive(false);
                        minicamborderline.SetActive(true);
                        minicam.rect = new Rect(0.05f, 0.05f, 0.9f, 0.9f);
                        minicam.clearFlags = CameraClearFlags.SolidColor;
                        minicam.orthographicSize = 75;
                        minicamcollobj.SetActive(false);
                        closebuttonGO.SetActive(true);
                        Vector3 ButtPos = controlscam.WorldToViewportPoint(closebuttonT.position);
                        // This places the close button just inside the expanded rect's top-right
                        // corner, at (0.95-0.025, 0.95-0.05) = (0.925, 0.9).
                        ButtPos.x = minicam.rect.max.x - 0.025f; ButtPos.y = minicam.rect.max.y - 0.05f;
                        closebuttonT.position = controlscam.ViewportToWorldPoint(ButtPos);
                        // In the expanded map the icon sits on the target's position captured in
                        // EnableAll.
                        InCarIconChild.position = TargetIconPos;
                        fullscreen = true;

                    }
                }
                else if (fullscreen && hit.collider == closebuttoncoll)
                {
                    minicam.rect = savedrect;
                    minicam.orthographicSize = savedsize;
                    minicam.clearFlags = CameraClearFlags.Skybox;
                    minicammask.SetActive(true);
                    minicamoutline.SetActive(true);
                    minicamborderline.SetActive(false);
                    minicamcollobj.SetActive(true);
                    closebuttonGO.SetActive(false);
                    MainCamera5.minimapfing = false;
                    fullscreen = false;
                }
            }
        }

        if (!fullscreen)
        {
            // The camera keeps its height and copies only the car's x and z.
            Vector3 campos = minicamT.position;
            campos.x = PlayerCar.position.x;
            campos.z = PlayerCar.position.z;
            minicamT.position = campos;

            // While the target is off camera, the parent turns to face it and the child sits 35
            // units along that facing, so the icon marks the target's direction.
            if (!CamCanSee)
            {
                InCarIconParent.LookAt(TargetIcon);
                InCarIconChild.localPosition = new Vector3(0, 0, 35);
            }
        }
        else if (fullscreen)
        {
            // Dragging works only with exactly one touch and moves the camera against the finger.
            // For example, 10 px at deltaTime 0.02 moves it 10*20*0.02 = 4 units, limited to x
            // -215..215 and z -195..65.
            if (Input.touchCount == 1)
            {
                Touch t = Input.GetTouch(0);

                if (t.phase == TouchPhase.Moved)
                {
                    Vector3 pos = minicamT.position;
                    pos.x -= t.deltaPosition.x * 20 * Time.deltaTime;
                    pos.z -= t.deltaPosition.y * 20 * Time.deltaTime;
                    pos.x = Mathf.Clamp(pos.x, -215, 215);
                    pos.z = Mathf.Clamp(pos.z, -195, 65);
                    minicamT.position = pos;
                }
            }
        }

    }


    /// <summary>
    /// Must run before Update does anything. The target's position is read once here, so a target
    /// that moves later keeps its old icon spot.
    /// </summary>
    public virtual void EnableAll(Transform incariconparent, Transform incariconchild, Transform targeticon, Transform playercar)
    {
        InCarIconParent = incariconparent;
        InCarIconChild = incariconchild;
        TargetIcon = targeticon;
        TargetIconPos = targeticon.position;
        PlayerCar = playercar;
        CamCanSee = false;
        InCarIconChild.parent = InCarIconParent;
        // This puts the icon at the world origin, and the next small-map Update moves it to 35
        // local units along its parent.
        InCarIconChild.position = Vector3.zero;
    }

    /// <summary>
    /// A visible target gets the icon detached and pinned to its stored position; an invisible one
    /// puts the icon back under the parent. The null check lets an invisible event that arrives
    /// before EnableAll pass.
    /// </summary>
    public virtual void InCameraRange(bool CanBeSeen)
    {
        if (CanBeSeen)
        {
            CamCanSee = true;
            InCarIconChild.parent = null;
            InCarIconChild.position = TargetIconPos;
        }
        else if (!CanBeSeen)
        {
            CamCanSee = false;
            if(InCarIconChild) InCarIconChild.parent = InCarIconParent;
        }
    }
}
