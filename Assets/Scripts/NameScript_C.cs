using UnityEngine;

/// <summary>
/// Holds the item name that the inventory matches on; pickups must carry this component.
/// </summary>
public class NameScript_C : MonoBehaviour {

	public string myName = "Untitled";

	//it's very useful to have these functions just in case!
	void Start () {
	
	}
	void Update () {
	
	}
}
