/*
 * Whenever this object is enabled, its first child is moved back to its local origin.
 */
using UnityEngine;

public class SetThumbPos5 : MonoBehaviour
{
    public void OnEnable()
    {
        transform.GetChild(0).localPosition = Vector3.zero;
    }
}
