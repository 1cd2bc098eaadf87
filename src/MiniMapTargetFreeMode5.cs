/*
 * Reports renderer visibility to MiniMapFreeMode5 together with this target's index.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniMapTargetFreeMode5 : MonoBehaviour
{
    public MiniMapFreeMode5 MiniMapScript;
    /// <summary>
    /// Stays 0 until MiniMapFreeMode5.Start calls AssignIndex.
    /// </summary>
    int IndexNumber;

    public virtual void OnBecameVisible() => MiniMapScript.InCameraRange(true, IndexNumber);

    public virtual void OnBecameInvisible() => MiniMapScript.InCameraRange(false, IndexNumber);

    public virtual void AssignIndex(int arrayindex)
    {
        IndexNumber = arrayindex;
    }

}
