/*
 * Holds a set of audio clips and returns one picked at random.
 */
using UnityEngine;

using System;

[Serializable]
public class SoundDB : MonoBehaviour
{
    public AudioClip[] sounds;

    public virtual AudioClip GetSound()
    {
        // The integer Range excludes its upper bound, so with three clips the index is 0, 1 or 2.
        return sounds [UnityEngine.Random.Range(0, sounds.Length)];
    }
}
