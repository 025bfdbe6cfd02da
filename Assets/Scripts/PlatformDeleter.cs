using UnityEngine;

//This brute-force deleter will delete any object it is attached to upon awaking.
//So long as the platforms are *inactive* until this script is added, the platforms will
//be deleted instantly.

public class PlatformDeleter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Awake runs as soon as the object becomes active, so the object is gone before Start or any
	/// frame.
	/// </summary>
	void Awake () {
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
