/*
 * Pauses time while the tap-to-jump prompt fades in. TapDown resumes time and fades the prompt
 * out, then waits the clip's length. After that it allows jumping, enables the listed objects,
 * restores the sound toggle, restarts the score clock through score.UpdateTime and hides its
 * parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tapForJump : MonoBehaviour
{
	public GameObject[] nextObjects;

	public GameObject soundCorner;

	public GameObject player1;

	[NonSerialized]
	public static bool canJump;

	public virtual void OnEnable()
	{
		Time.timeScale = 0f;
		GetComponent<Animation>().Play("tapToJumpFadeIn");
	}

	public virtual IEnumerator TapDown()
	{
		Time.timeScale = 1f;
		GetComponent<Animation>().Play("tapToJumpFadeOut");
		yield return new WaitForSeconds(GetComponent<Animation>().clip.length);
		canJump = true;
		for (int i = 0; i < nextObjects.Length; i++)
		{
			nextObjects[i].SetActive(true);
		}
		soundCorner.GetComponent<SpriteRenderer>().enabled = true;
		soundCorner.GetComponent<BoxCollider2D>().enabled = true;
		score.UpdateTime();
		score.madeRecord = false;
		transform.parent.gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
