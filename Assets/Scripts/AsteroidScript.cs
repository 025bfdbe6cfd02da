/*
 * Keeps a physics-driven object spinning in the z = 0 plane and hides its child renderers while no
 * Player-tagged object is within 60 units. Awake caches the transform, rigidbody and renderers and
 * finds the nearest player, so Update has a target from the first frame. Start pins z, randomizes
 * the rotation and repeats the player search every second. Update reads the cached nearest player
 * each frame to decide whether to spin and show the object or to hide it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AsteroidScript : MonoBehaviour
{
    public bool ringMovement;

    public bool wrapAround;

    private Component[] myRenderers;

    /// <summary>
    /// Tracks the current renderer state so the renderers are toggled only when visibility changes,
    /// not on every frame.
    /// </summary>
    private bool renderersEnabled;

    private Transform myTransform;

    private Rigidbody myRigidBody;

    private Vector3 eulerAngleVelocity;

    public Quaternion deltaRotation;

    private Transform nearestPlayer;

    private float nearestDist;

    private float currentDist;

    private GameObject[] playerList;

    public AsteroidScript()
    {
        wrapAround = true;
        renderersEnabled = true;
        eulerAngleVelocity = new Vector3(6, 3, 2);
        // Reset again at the start of each search.
        nearestDist = Mathf.Infinity;
    }

    public virtual void Awake()
    {
        myTransform = transform;
        myRigidBody = rigidbody;
        myRenderers = GetComponentsInChildren(typeof(Renderer));
        FindNearestPlayer();
    }

    public virtual void Start()
    {
        float scaleModifier;
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
        transform.rotation = UnityEngine.Random.rotation;
        scaleModifier = UnityEngine.Random.Range(0.75f, 1.25f);
        InvokeRepeating("FindNearestPlayer", 0f, 1f);
    }

    /// <summary>
    /// Pushes the object up with a force of 2500 when x &gt; 5 and down when x &lt; -5. Between -5
    /// and 5 it adds no force.
    /// </summary>
    public virtual void RingMovement()
    {
        if (gameObject.transform.position.x > 5)
            gameObject.rigidbody.AddForce(Vector3.up * 2500);
        else if (gameObject.transform.position.x < -5)
            gameObject.rigidbody.AddForce(Vector3.up * -2500);
    }

    public virtual void FindNearestPlayer()
    {
        // Reset before each scan so a nearer player found later can replace one that has moved
        // away. With no players found, nearestPlayer keeps its previous value.
        nearestDist = Mathf.Infinity;
        playerList = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in playerList)
        {
            currentDist = Vector3.Distance(transform.position, player.transform.position);
            if (currentDist < nearestDist)
            {
                nearestPlayer = player.transform;
                nearestDist = currentDist;
            }
        }
    }

    public virtual void WrapAround()
    {
    }

    public virtual void Update()
    {
        if (nearestPlayer != null && Vector3.Distance(transform.position, nearestPlayer.position) < 60)
        {
            // Degrees per second times frame time: at a deltaTime of 0.02, (6, 3, 2) gives a
            // rotation of (0.12, 0.06, 0.04) degrees this frame.
            deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
            myRigidBody.MoveRotation(rigidbody.rotation * deltaRotation);
            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
            if (!renderersEnabled)
            {
                foreach (Renderer myRenderer in myRenderers)
                {
                    myRenderer.enabled = true;
                }

                renderersEnabled = true;
            }
        }
        else if (renderersEnabled)
        {
            foreach (Renderer myRenderer in myRenderers)
            {
                myRenderer.enabled = false;
            }

            renderersEnabled = false;
        }

        if (wrapAround)
            WrapAround();
    }
}
