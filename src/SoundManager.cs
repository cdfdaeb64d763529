/*
 * Publishes the last started instance through a static field and plays a random coin clip at the
 * main camera's position.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
    public AudioClip[] CoinClip;

    [NonSerialized]
    public static SoundManager instance;

    public virtual void Start()
    {
        instance = this;
    }

    public virtual void PlayingSound()
    {
        // Random.Range with integers excludes its upper bound, so the index runs from 0 to
        // Length-1. An empty CoinClip array has no valid index.
        AudioSource.PlayClipAtPoint(
            CoinClip[UnityEngine.Random.Range(0,
                CoinClip.Length)],
            Camera.main.transform.position);
    }
}
