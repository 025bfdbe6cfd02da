/*
 * Spawns random prefabs from LootList at this object's position on a randomized timer. It can also
 * scatter a burst of them when the object is destroyed. Start schedules the first drop,
 * FixedUpdate compares level time against nextDropTime, and each successful DropLoot schedules the
 * next one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CometLootScript : MonoBehaviour
{
    public GameObject[] LootList;

    public float minDropDelayInSeconds;

    public float maxDropDelayInSeconds;

    public bool deathDrop;

    public int deathDropMin;

    public int deathDropMax;

    private float nextDropTime;

    private GameObject lootToDrop;

    public CometLootScript()
    {
        minDropDelayInSeconds = 3f;
        maxDropDelayInSeconds = 6f;
        deathDropMin = 5;
        deathDropMax = 10;
    }

    public virtual void Start()
    {
        // The delay is drawn from min to max. With the defaults of 3 and 6, a start at level time
        // 10 gives a first drop between 13 and 16 seconds.
        nextDropTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(minDropDelayInSeconds, maxDropDelayInSeconds);
    }

    public virtual void DropLoot()
    {
        // With an empty list nextDropTime is not advanced, so FixedUpdate calls DropLoot on every
        // physics step.
        if (LootList.get_length() > 0)
        {
            lootToDrop = (GameObject)Instantiate(LootList[UnityEngine.Random.Range(0, LootList.get_length())], transform.position, transform.rotation);
            // This is the int overload of Random.Range, so the push along this object's up axis is
            // a whole number from -25 to 24. Loot can go either way.
            lootToDrop.rigidbody.AddForce(transform.up * UnityEngine.Random.Range(-25, 25));
            lootToDrop.transform.position = new Vector3(lootToDrop.transform.position.x, lootToDrop.transform.position.y, 0);
            nextDropTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(minDropDelayInSeconds, maxDropDelayInSeconds);
        }
    }

    public virtual void DeathDrop()
    {
        // The int Range excludes the max, so the defaults of 5 and 10 yield 5 to 9 pieces.
        int deathLootNumber = UnityEngine.Random.Range(deathDropMin, deathDropMax);
        for (int count = 0; count < deathLootNumber; count++)
        {
            // Each piece lands within 2 units of the object, flattened onto z = 0.
            Vector3 position = UnityEngine.Random.insideUnitSphere * 2;
            position += transform.position;
            position.z = 0;
            Instantiate(LootList[UnityEngine.Random.Range(0, LootList.get_length())], position, transform.rotation);
        }
    }

    public virtual void OnDestroy()
    {
        if (deathDrop)
            DeathDrop();
    }

    public virtual void FixedUpdate()
    {
        if (Time.timeSinceLevelLoad > nextDropTime)
            DropLoot();
    }
}
