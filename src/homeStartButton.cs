/*
 * Home-screen start button with the same press-then-release rule as the choose screen's button:
 * TapUp acts only while the pressed sprite is shown. On release it activates the listed objects,
 * shows and re-enables the sound toggle, and hides its own parent.
 */
using System;
using UnityEngine;

[Serializable]
public class homeStartButton : MonoBehaviour
{
	public Sprite[] sprites;

	public GameObject soundCrn;

	public GameObject[] nextObjects;

	public virtual void TapDown()
	{
		GetComponent<SpriteRenderer>().sprite = sprites[1];
		if (soundCorner.enableSound)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	public virtual void OnMouseExit()
	{
		if (GetComponent<SpriteRenderer>().sprite == sprites[1])
		{
			GetComponent<SpriteRenderer>().sprite = sprites[0];
		}
	}

	public virtual void TapUp()
	{
		if (GetComponent<SpriteRenderer>().sprite == sprites[1])
		{
			for (int i = 0; i < nextObjects.Length; i++)
			{
				if (nextObjects[i])
				{
					nextObjects[i].SetActive(true);
				}
			}
			soundCrn.GetComponent<SpriteRenderer>().enabled = true;
			soundCrn.GetComponent<BoxCollider2D>().enabled = true;
			transform.parent.gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
