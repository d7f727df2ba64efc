/*
 * Sets the Animator speed once on wake: 1 lets the animation play when animate is true, and 0
 * freezes it.
 */
using System;
using UnityEngine;

[Serializable]
public class UIcharacter : MonoBehaviour
{
    public bool animate = true;

    public virtual void Awake()
    {
        if (animate)
            ((Animator) GetComponent(typeof(Animator))).speed = 1;
        else ((Animator) GetComponent(typeof(Animator))).speed = 0;
    }

    public virtual void Update()
    {
    }
}
