/*
 * Plays the new-record effect through static references that Start fills in, so Achieve needs a
 * started newRecord. Achieve sets Fade for a single frame to trigger the transition, and plays the
 * sound only when sound is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class newRecord : MonoBehaviour
{
	[NonSerialized]
	public static SpriteRenderer spriter;

	[NonSerialized]
	public static Animator anim;

	[NonSerialized]
	public static AudioSource audiocomp;

	public virtual void Start()
	{
		audiocomp = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
		anim.speed = 0f;
	}

	public static IEnumerator Achieve()
	{
		anim.speed = 1f;
		anim.SetBool("Fade", true);
		if (soundCorner.enableSound)
		{
			audiocomp.Play();
		}
		yield return null;
		anim.SetBool("Fade", false);
	}

	public virtual void Main()
	{
	}
}
