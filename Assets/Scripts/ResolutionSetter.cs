/*
 * Switches to full-screen 1280 by 720 when this object starts.
 */
using UnityEngine;

public class ResolutionSetter : MonoBehaviour 
{
	public void Start () 
	{
		Screen.SetResolution (1280, 720, true);
	}
	
	public void Update () {}
}
