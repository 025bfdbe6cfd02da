using UnityEngine;

public class SetResolutionScript : MonoBehaviour {

	void Awake(){
		print ("Ta da!");
		// Requests 1280x720 fullscreen at 60 Hz, while frames are capped at 30.
		Screen.SetResolution (1280, 720, true, 60);
		Application.targetFrameRate = 30;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
