/*
 * Scrolls the renderer's main texture along one axis at scrollSpeed units per second, starting
 * from offset 1 on that axis.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollTexture5 : MonoBehaviour
{
    public float scrollSpeed;
    public Axis3 DirectionAxis;
    Vector2 offset;
    private Material material;
    
    public ScrollTexture5()
    {
        scrollSpeed = 0.5f;
    }

    public virtual void Start()
    {
        // The Axis3 value indexes the Vector2 directly: X is 0 and Y is 1.
        offset[(int)DirectionAxis] = 1;
        // Renderer.material gives this renderer its own material instance, so other objects do not
        // scroll.
        material = GetComponent<Renderer>().material;
    }

    public virtual void Update()
    {
        offset[(int)DirectionAxis] = offset[(int)DirectionAxis] + Time.deltaTime * scrollSpeed;
        material.SetTextureOffset("_MainTex", offset);
    }
}

public enum Axis3
{
    X,
    Y
}
