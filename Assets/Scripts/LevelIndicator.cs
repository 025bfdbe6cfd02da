/*
 * Guarantees a stored high score for one scene number and slides the indicator in from the side to
 * its placed x position. Awake records the placed position and raises the PlayerPrefs entry, keyed
 * by the scene number, to at least the default. Start moves the object off to its side. Update
 * eases it back each frame and resets the score when X is released.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelIndicator : MonoBehaviour
{
    public int mySceneNumber;

    public string mySceneName;

    public int myDefaultHighScore;

    private Transform myTransform;

    private Vector3 myPosition;

    public LevelIndicator()
    {
        myDefaultHighScore = 15;
    }

    public virtual void Awake()
    {
        myTransform = transform;
        myPosition = myTransform.position;
        // A missing key reads as 0, so the first launch stores the default. Higher stored scores
        // are left alone.
        if (PlayerPrefs.GetInt(mySceneNumber.ToString()) < myDefaultHighScore)
            PlayerPrefs.SetInt(mySceneNumber.ToString(), myDefaultHighScore);
    }

    public virtual void ResetHighScore()
    {
        PlayerPrefs.SetInt(mySceneNumber.ToString(), myDefaultHighScore);
        print("ALERT:  X pressed, high scores reset.");
    }

    public virtual void Start()
    {
        int side;
        if (transform.position.x >= 0)
        {
            side = UnityEngine.Random.Range(25, 15);
            myTransform.position = new Vector3(side, myTransform.position.y, myTransform.position.z);
        }
        else
        {
            // Objects left of centre start at an x between -25 and -16.
            side = UnityEngine.Random.Range(-25, -15);
            myTransform.position = new Vector3(side, myTransform.position.y, myTransform.position.z);
        }
    }

    public virtual void Update()
    {
        // Moves 18% of the remaining gap per frame. Going from x 20 toward 5, the next x is 20 +
        // (5 - 20) * 0.18 = 17.3, so the motion slows as it nears the target.
        float myNewXPosition = myTransform.position.x + (myPosition.x - myTransform.position.x) * 0.18f;
        myTransform.position = new Vector3(myNewXPosition, myTransform.position.y, myTransform.position.z);
        if (Input.GetKeyUp(KeyCode.X))
            ResetHighScore();
    }
}
