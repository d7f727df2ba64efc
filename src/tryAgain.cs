/*
 * Restarts play after a lost run on mouse release, without the pressed-sprite check the start
 * buttons use. It toggles the listed objects, resets the rotator, hides the sound toggle, and
 * gives both players the chosen character IDs at their spawners. It then spawns a fresh platform
 * and re-enables scoring. Unlike the start button, it sets the time scale to 0, so play stays
 * paused until the tap-to-jump prompt resumes it.
 */
using System;
using UnityEngine;

[Serializable]
public class tryAgain : MonoBehaviour
{
	public Sprite[] sprites;

	public GameObject soundCorner;

	public Transform rotatorObj;

	public GameObject[] nextObjects;

	public GameObject[] nextObjectsOff;

	public GameObject player1;

	public GameObject player2;

	public Transform spawner1;

	public Transform spawner2;

	public GameObject platformPrefab;

	public GameObject scoreText;

	public virtual void OnMouseUp()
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
		// Full identity rotation here, as the start button sets too.
		rotatorObj.rotation = Quaternion.identity;
		rotatorObj.GetComponent<rotator>().destinationRot = 0;
		soundCorner.GetComponent<SpriteRenderer>().enabled = false;
		soundCorner.GetComponent<BoxCollider2D>().enabled = false;
		player1.GetComponent<Animator>().SetInteger("characterID", characterSlot.row1active);
		player2.GetComponent<Animator>().SetInteger("characterID", characterSlot.row2active);
		player1.transform.position = spawner1.position;
		player2.transform.position = spawner2.position;
		Time.timeScale = 0f;
		transform.parent.gameObject.SetActive(false);
		UnityEngine.Object.Instantiate(platformPrefab, Vector3.zero, Quaternion.identity);
		scoreText.GetComponent<score>().doScript = true;
		// Cleared so the next results screen reflects only this run's record.
		score.madeRecord = false;
	}

	public virtual void Main()
	{
	}
}
