/*
 * Waits changeSceneDelayInSeconds after the object starts, then loads the scene at build index
 * sceneNumberToChangeTo.
 */
using UnityEngine;
using System.Collections;

public class SceneChanger : MonoBehaviour 
{
	public int changeSceneDelayInSeconds = 2;
	public int sceneNumberToChangeTo;

	public IEnumerator Start()
	{

		if (sceneNumberToChangeTo != null || changeSceneDelayInSeconds != null)
		{
			yield return new WaitForSeconds (changeSceneDelayInSeconds);
			Application.LoadLevel (sceneNumberToChangeTo);
		}
		else
			print ("Yer a dummy.");

	}

	public void Update () 
	{
	
	}
}
