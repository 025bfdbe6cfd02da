/*
 * When destroyed, spawns one randomly chosen prefab from LootDrops at this object's pose. Each
 * frame it spins the rigidbody while keeping it on z = 0.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LootScript : MonoBehaviour
{
    public GameObject[] LootDrops;

    public virtual void OnDestroy()
    {
        if (LootDrops.get_length() > 0)
        {
            // The int Range excludes the upper bound, so every index from 0 to length - 1 can be
            // picked.
            int dropIndex = UnityEngine.Random.Range(0, LootDrops.get_length());
            Instantiate(LootDrops[dropIndex], transform.position, transform.rotation);
        }
        else
        {
            print("No loot!");
        }
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Rotation rate in degrees per second, scaled by frame time below.
        Vector3 eulerAngleVelocity = new Vector3(6, 3, 2);
        Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
        rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
}
