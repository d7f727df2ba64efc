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
		// Stored 0 means on, so a missing key defaults to sound on.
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

	/// <summary>
	/// Pins the icon to its parent camera's top-left corner each frame and redraws it from the
	/// shared flag, so toggles made elsewhere show here.
	/// </summary>
	public virtual void Update()
	{
		float orthographicSize = transform.parent.GetComponent<Camera>().orthographicSize;
		float num = transform.parent.GetComponent<Camera>().aspect * orthographicSize;
		float num2 = GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		Vector3 vector = new Vector3(0f - num, orthographicSize, 0f) + transform.parent.position;
		// Pushed 1 unit along z from the camera so it stays in front of it.
		vector += new Vector3(0f, 0f, 1f);
		transform.position = vector;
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
