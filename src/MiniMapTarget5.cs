/*
 * Reports this object's renderer becoming visible or invisible to any camera to
 * MiniMap5.InCameraRange.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniMapTarget5 : MonoBehaviour
{
    public MiniMap5 MiniMapScript;

    public virtual void OnBecameVisible() => MiniMapScript.InCameraRange(true);

    public virtual void OnBecameInvisible() => MiniMapScript.InCameraRange(false);

}
