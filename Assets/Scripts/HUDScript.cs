/*
 * Holds a public GUIText reference, hudCash, settable in the Inspector.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HUDScript : MonoBehaviour
{
    public GUIText hudCash;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
