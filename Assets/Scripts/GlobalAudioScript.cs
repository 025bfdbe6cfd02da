/*
 * Offers a static lookup of a sound's offset from the closest Player-tagged object, callable
 * without an instance. Start only stores this object's position in the shared static myPosition.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GlobalAudioScript : MonoBehaviour
{
    public float falloff;

    private Vector3 nearestPlayer;

    [NonSerialized]
    public static Vector3 myPosition;

    [NonSerialized]
    public static GameObject[] playerList;

    [NonSerialized]
    public static float distanceToClosestPlayer;

    public GlobalAudioScript()
    {
        falloff = 1f;
    }

    public virtual void Start()
    {
        myPosition = gameObject.transform.position;
    }

    /// <summary>
    /// Returns soundPosition minus the closest player's position. For a sound at (10,0,0) and
    /// players at (0,0,0) and (8,0,0), the offsets have lengths 10 and 2, so (2,0,0) is returned.
    /// </summary>
    public static Vector3 GetRelativePositionOfClosestPlayer(Vector3 soundPosition)
    {
        playerList = GameObject.FindGameObjectsWithTag("Player");
        Vector3 closestOffset = default(Vector3);
        // A single player skips the search and leaves distanceToClosestPlayer unchanged.
        if (playerList.get_length() == 1)
            return soundPosition - playerList[0].transform.position;
        if (playerList.get_length() == 0)
        {
            print("No player found, so spawning sound very far away.");
            // With no players, an offset of 300 on each axis is returned.
            return new Vector3(300f, 300f, 300f);
        }

        // Reset so a distance left over from an earlier call cannot win the comparison.
        distanceToClosestPlayer = Mathf.Infinity;
        foreach (GameObject player in playerList)
        {
            print(player);
            Vector3 offset = soundPosition - player.transform.position;
            if (offset.magnitude < distanceToClosestPlayer)
            {
                distanceToClosestPlayer = offset.magnitude;
                closestOffset = offset;
            }
        }
        return closestOffset;
    }

    public static void PlayPlayerSound(AudioClip sound)
    {
    }

    public static void PlaySound(AudioClip sound, Vector3 soundPosition)
    {
    }

    public virtual void Update()
    {
    }
}
