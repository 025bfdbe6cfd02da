/*
 * Every two seconds, starting two seconds after Start, plays the assigned clip at this object's
 * position at half volume through MultiAudioSource.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AudioTestScript : MonoBehaviour
{
    public AudioClip sound;

    public virtual void Start()
    {
        InvokeRepeating("PlaySound", 2, 2);
    }

    public virtual void PlaySound()
    {
        MultiAudioSource.PlayClipAtPoint(sound, gameObject.transform.position, 0.5f);
    }

    public virtual void Update()
    {
    }
}
