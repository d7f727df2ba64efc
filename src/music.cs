/*
 * Starts the AudioSource on wake and copies soundCorner.volume into it every frame, so volume
 * changes take effect at once.
 */
using System;
using UnityEngine;

[Serializable]
public class music : MonoBehaviour
{
    public virtual void Awake()
    {
        GetComponent<AudioSource>().volume = soundCorner.volume;
        GetComponent<AudioSource>().Play();
    }

    public virtual void Update()
    {
        GetComponent<AudioSource>().volume = soundCorner.volume;
    }
}
