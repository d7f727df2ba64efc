/*
 * Home-screen sound toggle that shares soundCorner's static state. The enableSound pref holds 0
 * for on and 1 for off, so a missing key means sound is on.
 */
using System;
using UnityEngine;

[Serializable]
public class homeSoundButton : MonoBehaviour
{
	public Sprite[] sprites;

	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("enableSound") == 0)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			soundCorner.volume = 1;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			soundCorner.volume = 0;
		}
	}

	public virtual void TapDown()
	{
		// Flips the shared flag, so the in-game corner toggle matches on its next Update.
		soundCorner.enableSound = !soundCorner.enableSound;
		if (soundCorner.enableSound)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			soundCorner.volume = 1;
			PlayerPrefs.SetInt("enableSound", 0);
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			soundCorner.volume = 0;
			PlayerPrefs.SetInt("enableSound", 1);
		}
	}

	public virtual void Main()
	{
	}
}
