/*
 * Holds the global sound flag that the other scripts read, and keeps its toggle pinned to the
 * top-left corner of the parent camera. The enableSound pref is inverted: 0 means on, so a missing
 * key starts with sound on.
 */
using System;
using UnityEngine;

[Serializable]
public class soundCorner : MonoBehaviour
{
	public Sprite[] sprites;

	[NonSerialized]
	public static bool enableSound = true;

	[NonSerialized]
	public static int volume;

	public virtual void Awake()
	{
		enableSound = PlayerPrefs.GetInt("enableSound") == 0;
		if (enableSound)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			volume = 1;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			volume = 0;
		}
	}

	public virtual void Update()
	{
		// The parent needs an orthographic Camera. With size 5 and aspect 1.6, the icon sits at
		// (-8, 5) from the camera, moved one unit along +z.
		float camHalfHeight = transform.parent.GetComponent<Camera>().orthographicSize;
		float camHalfWidth = transform.parent.GetComponent<Camera>().aspect * camHalfHeight;
		Vector3 corner = new Vector3(-camHalfWidth, camHalfHeight, 0f) + transform.parent.position;
		corner += Vector3.forward;
		transform.position = corner;
		// Applied again each frame so that a change made by homeSoundButton shows here.
		if (enableSound)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			volume = 1;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			volume = 0;
		}
	}

	public virtual void TapDown()
	{
		enableSound = !enableSound;
		if (enableSound)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			volume = 1;
			PlayerPrefs.SetInt("enableSound", 0);
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			volume = 0;
			PlayerPrefs.SetInt("enableSound", 1);
		}
	}

	public virtual void Main()
	{
	}
}
