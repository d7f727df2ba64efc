/*
 * Start button on the character-choice screen. TapDown shows the pressed sprite and plays a click
 * when sound is on, and OnMouseExit reverts it. TapUp acts only while the pressed sprite is still
 * shown, so a press dragged off the button does nothing. On release it switches the listed objects
 * on or off, resets the rotator and hides the sound toggle. It then gives both players the
 * character IDs chosen through characterSlot, moves them to their spawners, spawns a platform,
 * starts scoring and hides its own parent.
 */
using System;
using UnityEngine;

[Serializable]
public class chooseStartButton : MonoBehaviour
{
	public Sprite[] sprites;

	public GameObject soundCrn;

	public Transform rotatorObj;

	public GameObject[] nextObjects;

	public GameObject[] nextObjectsOff;

	public GameObject player1;

	public GameObject player2;

	public Transform spawner1;

	public Transform spawner2;

	public GameObject platformPrefab;

	public GameObject scoreText;

	public GameObject tapForJump;

	public int counter;

	public GameObject adMob;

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

	public virtual void Update()
	{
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
			for (int i = 0; i < nextObjectsOff.Length; i++)
			{
				if (nextObjectsOff[i])
				{
					nextObjectsOff[i].SetActive(false);
				}
			}
			// Rewinding lets the tap-to-jump prompt fade in again from its first frame.
			tapForJump.GetComponent<Animation>().Rewind();
			rotatorObj.GetComponent<rotator>().destinationRot = 0;
			// The rotation itself is reset to match the rotator's target of 0 set above.
			rotatorObj.rotation = Quaternion.identity;
			soundCrn.GetComponent<SpriteRenderer>().enabled = false;
			soundCrn.GetComponent<BoxCollider2D>().enabled = false;
			player1.GetComponent<Animator>().SetInteger("characterID", characterSlot.row1active);
			player2.GetComponent<Animator>().SetInteger("characterID", characterSlot.row2active);
			player1.transform.position = spawner1.position;
			player2.transform.position = spawner2.position;
			GetComponent<SpriteRenderer>().sprite = sprites[0];
			UnityEngine.Object.Instantiate(platformPrefab, Vector3.zero, Quaternion.identity);
			scoreText.GetComponent<score>().doScript = true;
			// Cleared so the cup shows only a record set in this run.
			score.madeRecord = false;
			transform.parent.gameObject.SetActive(false);
			adMob.SendMessage("ShowBanner");
		}
	}

	public virtual void Main()
	{
	}
}
