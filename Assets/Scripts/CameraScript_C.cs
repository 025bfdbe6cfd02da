/*
 * Drives one player's camera. It is placed at a start depth chosen from the stored player count,
 * detached from its parent, and given a split-screen viewport picked from the player count, the
 * playing flags and its own GameObject name. It then follows its target each physics step while
 * staying inside the map bounds from BaseDesignScript_C. Zooming changes only z, and following
 * keeps z as it is, so the two never undo each other. Both setup steps read the playerCount and
 * isPlayer…Playing keys from PlayerPrefs, so those must be stored before the scene loads.
 */
using UnityEngine;

public class CameraScript_C : MonoBehaviour
{
    //inspector
    public bool isControllable = true;
    public Transform myTarget;
    public float zoomSpeed = 0.5f;
    public float maxZoomIn;
    public float maxZoomOut;

    //private variables
    private float startingCameraDistance = -60;
    private float zoomCurrent;
    private float startingZoom;
    /// <summary>
    /// Smooth time in seconds for Vector3.SmoothDamp. followVelocity carries SmoothDamp's velocity
    /// between calls, so it must persist as a field.
    /// </summary>
    private float smoothDamp = 0.2f;
    private Vector3 followVelocity = Vector3.zero;
    private Transform myTransform;
    private Vector3 followPoint; //point for camera to move towards
    private float myTargetsDistanceFromCentre;
   

    //viewport rect values
    private Rect fullScreen = new Rect(0, 0, 1, 1);
    private Rect leftHalf = new Rect(0, 0, 0.5f, 1);
    private Rect rightHalf = new Rect(0.5f, 0, 0.5f, 1);
    private Rect topHalf = new Rect(0, 0.5f, 1, 0.5f);
    private Rect bottomHalf = new Rect(0, 0, 1, 0.5f);
    private Rect topLeft = new Rect(0, 0.5f, 0.5f, 0.5f);
    private Rect topRight = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
    private Rect bottomLeft = new Rect(0, 0, 0.5f, 0.5f);
    private Rect bottomRight = new Rect(0.5f, 0, 0.5f, 0.5f);
   
   
    /// <summary>
    /// Zooming in moves z toward zero by zoomSpeed plus 0.25, allowed while z is below -maxZoomIn.
    /// For example, with maxZoomIn 20 and zoomSpeed 0.5, a camera at z -60 moves to -59.25.
    /// </summary>
    public void ZoomIn()
    {
        if (myTransform.position.z < maxZoomIn * -1 && isControllable)
        {
            Vector3 newPos = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z + zoomSpeed + 0.25f);
            myTransform.position = newPos;
        }        
    }

    /// <summary>
    /// Zooming out moves z away from zero by zoomSpeed alone while z is above -maxZoomOut, so in
    /// and out steps differ by 0.25 and are not exact inverses.
    /// </summary>
    public void ZoomOut()
    {
        if (myTransform.position.z > maxZoomOut * -1 && isControllable)
        {     
            Vector3 newPos = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z - zoomSpeed);
            myTransform.position = newPos;
        }
    }

    /// <summary>
    /// The start distance is adjusted before it is written to z: in a two-player game -60 + 12
    /// gives z -48. Unparenting stops the camera inheriting its former parent's movement, so only
    /// FixedUpdate and the zoom methods move it.
    /// </summary>
    public void Awake()
    {
        myTransform = transform;
        SetZoomAccordingToPlayerCount();
        Vector3 newCamPos = new Vector3(myTransform.position.x, myTransform.position.y, startingCameraDistance);
        gameObject.transform.position = newCamPos;
        myTransform.parent = null; //de-parent camera from player        
    }

    public void Start()
    {
       SetCameraViewport();
       
    }

    /// <summary>
    /// Only a stored playerCount of exactly 2 changes the distance; counts above 2 reach an empty
    /// branch and keep -60. Because it adds to the field, a second call would add another 12.
    /// </summary>
    private void SetZoomAccordingToPlayerCount()
    {
        if (PlayerPrefs.GetInt("playerCount") == 2)
        {
            print("Zooming player cameras for 2 player game");
            startingCameraDistance += 12;
        }
        else if (PlayerPrefs.GetInt("playerCount") > 2)
        {

        }
    }

    /// <summary>
    /// Picks the rect from the stored playerCount and this camera's GameObject name, so the cameras
    /// must be named PlayerOneCamera to PlayerFourCamera. Any case with no matching branch,
    /// including counts outside 1 to 4, leaves camera.rect as it was.
    /// </summary>
    public void SetCameraViewport()
    {
        if (PlayerPrefs.GetInt("playerCount") == 1)
        {
            camera.rect = fullScreen;
        }
        else if (PlayerPrefs.GetInt("playerCount") == 2)
        {
            // Two players split the screen top and bottom. PlayerOneCamera takes the top; if
            // player one plays, the other camera takes the bottom; otherwise the lower-numbered of
            // players two and three gets the top. For example, with players two and four,
            // PlayerTwoCamera is top and PlayerFourCamera bottom.
            if (gameObject.name == "PlayerOneCamera")
            {
                camera.rect = topHalf;
            }
            else if (PlayerPrefs.GetInt("isPlayerOnePlaying") == 1)
            {
                camera.rect = bottomHalf;
            }
            else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
            {
                if (gameObject.name == "PlayerTwoCamera")
                {
                    camera.rect = topHalf;
                }
                else
                {
                    camera.rect = bottomHalf;
                }
            }
            else
            {
                if (gameObject.name == "PlayerThreeCamera")
                {
                    camera.rect = topHalf;
                }
                else
                {
                    camera.rect = bottomHalf;
                }
            }           
        }
        else if (PlayerPrefs.GetInt("playerCount") == 3)
        {
            // With three players, the first two playing get the top corners and the remaining
            // camera the whole bottom half. For example, players one, three and four give
            // PlayerOneCamera top-left, PlayerThreeCamera top-right and PlayerFourCamera the
            // bottom half.
            if (PlayerPrefs.GetInt("isPlayerOnePlaying") == 1)
            {
                if (gameObject.name == "PlayerOneCamera")
                {
                    camera.rect = topLeft;
                }
                else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
                {
                    if (gameObject.name == "PlayerTwoCamera")
                    {
                        camera.rect = topRight;
                    }
                    else
                    {
                        camera.rect = bottomHalf;
                    }
                }
                else
                {
                    if (gameObject.name == "PlayerThreeCamera")
                    {
                        camera.rect = topRight;
                    }
                    else
                    {
                        camera.rect = bottomHalf;
                    }
                }
            }
            else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
            {
                // Player one is out here, so with three stored players these are players two,
                // three and four, taking top-left, top-right and then the bottom half.
                if (gameObject.name == "PlayerTwoCamera")
                {
                    camera.rect = topLeft;
                }
                else if (gameObject.name == "PlayerThreeCamera")
                {
                    camera.rect = topRight;
                }
                else
                {
                    camera.rect = bottomHalf;
                }
            }
        }
        else if (PlayerPrefs.GetInt("playerCount") == 4)
        {
            // Four players get one quadrant per camera by name; any other name keeps its rect.
            if (gameObject.name == "PlayerOneCamera")
            {
                camera.rect = topLeft;
            }
            else if (gameObject.name == "PlayerTwoCamera")
            {
                camera.rect = topRight;
            }
            else if (gameObject.name == "PlayerThreeCamera")
            {
                camera.rect = bottomLeft;
            }
            else if (gameObject.name == "PlayerFourCamera")
            {
                camera.rect = bottomRight;
            }
        }
    }

    /// <summary>
    /// Makes the same choice as SetCameraViewport except that two players split side by side into
    /// left and right halves; the three- and four-player layouts are identical. Start calls only
    /// SetCameraViewport.
    /// </summary>
    public void SetOldCameraViewport()
    {
        if (PlayerPrefs.GetInt("playerCount") == 1)
        {
            camera.rect = fullScreen;
        }
        else if (PlayerPrefs.GetInt("playerCount") == 2)
        {
            if (gameObject.name == "PlayerOneCamera")
            {
                camera.rect = leftHalf;
            }
            else if (PlayerPrefs.GetInt("isPlayerOnePlaying") == 1)
            {
                camera.rect = rightHalf;
            }
            else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
            {
                if (gameObject.name == "PlayerTwoCamera")
                {
                    camera.rect = leftHalf;
                }
                else
                {
                    camera.rect = rightHalf;
                }
            }
            else
            {
                if (gameObject.name == "PlayerThreeCamera")
                {
                    camera.rect = leftHalf;
                }
                else
                {
                    camera.rect = rightHalf;
                }
            }
        }
        else if (PlayerPrefs.GetInt("playerCount") == 3)
        {
            if (PlayerPrefs.GetInt("isPlayerOnePlaying") == 1)
            {
                if (gameObject.name == "PlayerOneCamera")
                {
                    camera.rect = topLeft;
                }
                else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
                {
                    if (gameObject.name == "PlayerTwoCamera")
                    {
                        camera.rect = topRight;
                    }
                    else
                    {
                        camera.rect = bottomHalf;
                    }
                }
                else
                {
                    if (gameObject.name == "PlayerThreeCamera")
                    {
                        camera.rect = topRight;
                    }
                    else
                    {
                        camera.rect = bottomHalf;
                    }
                }
            }
            else if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
            {
                if (gameObject.name == "PlayerTwoCamera")
                {
                    camera.rect = topLeft;
                }
                else if (gameObject.name == "PlayerThreeCamera")
                {
                    camera.rect = topRight;
                }
                else
                {
                    camera.rect = bottomHalf;
                }
            }
        }
        else if (PlayerPrefs.GetInt("playerCount") == 4)
        {
            if (gameObject.name == "PlayerOneCamera")
            {
                camera.rect = topLeft;
            }
            else if (gameObject.name == "PlayerTwoCamera")
            {
                camera.rect = topRight;
            }
            else if (gameObject.name == "PlayerThreeCamera")
            {
                camera.rect = bottomLeft;
            }
            else if (gameObject.name == "PlayerFourCamera")
            {
                camera.rect = bottomRight;
            }
        }
    }

    public void FixedUpdate()
    {
        if (myTarget != null)
        {
            // SmoothDamp eases toward the target over about 0.2 seconds. The result is then
            // clamped to ±mapSizeX by ±mapSizeY, so a target at x 140 holds the camera at x 125.
            Vector3 scrollPosition = Vector3.SmoothDamp(myTransform.position, myTarget.position, ref followVelocity, smoothDamp);            
            if (scrollPosition.x > BaseDesignScript_C.mapSizeX)
            {
                scrollPosition.x = BaseDesignScript_C.mapSizeX;                
            }
            else if (scrollPosition.x < BaseDesignScript_C.mapSizeX * -1)
            {
                scrollPosition.x = BaseDesignScript_C.mapSizeX * -1;                
            }
            if (scrollPosition.y > BaseDesignScript_C.mapSizeY)
            {
                scrollPosition.y = BaseDesignScript_C.mapSizeY;
            }
            else if (scrollPosition.y < BaseDesignScript_C.mapSizeY * -1)
            {
                scrollPosition.y = BaseDesignScript_C.mapSizeY * -1;
            }
            // Mathf.Lerp clamps its factor to 0..1, so while Time.time is below 1 the camera only
            // partly moves toward the clamped point. For example, at Time.time 0.5 going from x 0
            // toward 10 it moves to 5; after the first second it takes the clamped point outright.
            // z is kept so zoom is not undone.
            Vector3 newPosition = new Vector3(Mathf.Lerp(myTransform.position.x, scrollPosition.x, Time.time), Mathf.Lerp(myTransform.position.y, scrollPosition.y, Time.time), myTransform.position.z);

            myTransform.position = newPosition;
        }
    }
}
