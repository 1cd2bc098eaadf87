/*
 * Empty component that adds no behaviour of its own to its object.
 */
using UnityEngine;
using System;

[Serializable]
public class InfoScript5 : MonoBehaviour
{ 
}
