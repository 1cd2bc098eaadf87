/*
 * Places a control object at a fixed screen anchor when it wakes, whatever the screen size. Awake
 * measures the object's on-screen size from its renderer or collider bounds through ControlsCam
 * and adds a margin given as a percent of screen height. It then picks a pixel position from
 * SelectPosition and converts that point back to world space at the object's original depth. On
 * two specific resolutions, objects whose names appear in a fixed list are shrunk to 0.7 scale and
 * use margins from that list instead of the inspector values.
 */
using UnityEngine;

public class FixedPosition5 : MonoBehaviour
{
    public Camera ControlsCam;
    public SelectedPosition SelectPosition;
    /// <summary>
    /// Both margins are percentages of screen height, not width, so equal values give equal pixel
    /// margins on both axes.
    /// </summary>
    [Header("Give Distance On Each Axis In Percent Of Screen")]
    public float XAxisDist = 2;
    public float YAxisDist = 2;
    private Transform ThisTransform;
    private Renderer ThisRenderer;
    private Collider ThisCollider;
    private Vector3 posStart;
    private Vector3 posEnd;
    public bool UsingRenderer = true;
    private bool ThisIsIpad;
    private string[] ObjectToScale;
    private float[] ObjectToScaleXDist;
    private float[] ObjectToScaleYDist;
    private float IpadXAxisDist;
    private float IpadYAxisDist;

    public void Awake()
    {
        Transform ThisTransform = transform;
        string thisname = ThisTransform.gameObject.name;
        // The name match runs only at these two resolutions. ObjectToScale, ObjectToScaleXDist and
        // ObjectToScaleYDist are parallel arrays, read at the same index.
        if ((Screen.width == 2048 && Screen.height == 1536) || (Screen.width == 1024 && Screen.height == 768))
        {
            ObjectToScale = new string[] { "steering wheel", "joystick bar", "left button collider", "right buton collider", "brake collider", "reverse collider", "gas collider" };
            ObjectToScaleXDist = new float[] { 2, 3, 2, 15, 2, 15, 2 };
            ObjectToScaleYDist = new float[] { 2, 3, 7, 1, 2, 2, 15 };
            for (int i = 0; i < ObjectToScale.Length; i++)
            {
                if (ObjectToScale[i] == thisname)
                {
                    IpadXAxisDist = ObjectToScaleXDist[i];
                    IpadYAxisDist = ObjectToScaleYDist[i];
                    // Only X and Y are scaled, so depth is unchanged. This runs before the bounds
                    // are read below, so the smaller size feeds into the margin math.
                    ThisTransform.localScale = new Vector3(0.7f, 0.7f, ThisTransform.localScale.z);
                    ThisIsIpad = true;
                    break;
                }
            }
        }
        Renderer ThisRenderer = GetComponent<Renderer>();
        Collider ThisCollider = GetComponent<Collider>();
        // Both bounds corners are projected to screen pixels. The absolute difference of each axis
        // then gives a positive on-screen width and height.
        if (UsingRenderer)
        {
            posStart = ControlsCam.WorldToScreenPoint(ThisRenderer.bounds.min);
            posEnd = ControlsCam.WorldToScreenPoint(ThisRenderer.bounds.max);
        }
        else
        {
            if (!UsingRenderer)
            {
                posStart = ControlsCam.WorldToScreenPoint(ThisCollider.bounds.min);
                posEnd = ControlsCam.WorldToScreenPoint(ThisCollider.bounds.max);
            }
        }
        int XAxisRenderer = (int)Mathf.Abs(posEnd.x - posStart.x);
        int YAxisRenderer = (int)Mathf.Abs(posEnd.y - posStart.y);
        float ScreenWidth = Screen.width;
        float ScreenHeight = Screen.height;
        int XAxisAdd = 0;
        if (!ThisIsIpad)
        {
            XAxisAdd = (int)(XAxisDist / 100 * ScreenHeight);
        }
        else
        {
            if (ThisIsIpad)
            {
                XAxisAdd = (int)(IpadXAxisDist / 100 * ScreenHeight);
            }
        }
        // The result is the distance in pixels from the screen edge to the object's center: half
        // its on-screen width plus the margin. For example, a 1080-pixel-tall screen with a margin
        // of 2 gives 21 (2 / 100 * 1080 = 21.6, truncated). A 100-pixel-wide object adds 50, for a
        // total of 71.
        XAxisAdd = XAxisRenderer / 2 + XAxisAdd;
        int YAxisAdd = 0;
        if (!ThisIsIpad)
        {
            YAxisAdd = (int)(YAxisDist / 100 * ScreenHeight);
        }
        else
        {
            if (ThisIsIpad)
            {
                YAxisAdd = (int)(IpadYAxisDist / 100 * ScreenHeight);
            }
        }
        YAxisAdd = YAxisRenderer / 2 + YAxisAdd;
        // Only x and y are replaced below. The z from this projection keeps the object's distance
        // from ControlsCam, which ScreenToWorldPoint needs to return a point at the same depth.
        Vector3 newpos = ControlsCam.WorldToScreenPoint(ThisTransform.position);
        int PosX = 0;
        int PosY = 0;
        // Screen pixels count from the bottom-left corner. Top anchors subtract the offset from
        // the screen height and right anchors subtract it from the width. Middle anchors use half
        // the screen size on that axis and ignore the offset there. With TopRight on a 1920 by
        // 1080 screen and offsets of 71, the center lands at 1849, 1009.
        if (SelectPosition == SelectedPosition.TopLeft)
        {
            PosX = XAxisAdd;
            PosY = (int)(ScreenHeight - YAxisAdd);
        }
        else
        {
            if (SelectPosition == SelectedPosition.TopRight)
            {
                PosX = (int)(ScreenWidth - XAxisAdd);
                PosY = (int)(ScreenHeight - YAxisAdd);
            }
            else
            {
                if (SelectPosition == SelectedPosition.BottomLeft)
                {
                    PosX = XAxisAdd;
                    PosY = YAxisAdd;
                }
                else
                {
                    if (SelectPosition == SelectedPosition.BottomRight)
                    {
                        PosX = (int)(ScreenWidth - XAxisAdd);
                        PosY = YAxisAdd;
                    }
                    else
                    {
                        if (SelectPosition == SelectedPosition.InTheMiddle)
                        {
                            PosX = (int)(ScreenWidth / 2);
                            PosY = (int)(ScreenHeight / 2);
                        }
                        else
                        {
                            if (SelectPosition == SelectedPosition.BottomMiddle)
                            {
                                PosX = (int)(ScreenWidth / 2);
                                PosY = YAxisAdd;
                            }
                            else
                            {
                                if (SelectPosition == SelectedPosition.TopMiddle)
                                {
                                    PosX = (int)(ScreenWidth / 2);
                                    PosY = (int)(ScreenHeight - YAxisAdd);
                                }
                                else
                                {
                                    if (SelectPosition == SelectedPosition.LeftMiddle)
                                    {
                                        PosX = XAxisAdd;
                                        PosY = (int)(ScreenHeight / 2);
                                    }
                                    else
                                    {
                                        if (SelectPosition == SelectedPosition.RightMiddle)
                                        {
                                            PosX = (int)(ScreenWidth - XAxisAdd);
                                            PosY = (int)(ScreenHeight / 2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        newpos.x = PosX;
        newpos.y = PosY;
        ThisTransform.position = ControlsCam.ScreenToWorldPoint(newpos);
    }
}

/// <summary>
/// Anchor points on the screen to which FixedPosition5 aligns the object's center.
/// </summary>
public enum SelectedPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    InTheMiddle,
    BottomMiddle,
    TopMiddle,
    LeftMiddle,
    RightMiddle
}
