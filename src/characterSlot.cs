/*
 * Keeps one selected character per row of slots and saves it in PlayerPrefs under row1active and
 * row2active. Start collects every object tagged CharacterSlot into a shared static array and
 * finds this slot's child tagged Player. It freezes that child's Animator, then restores the saved
 * choice by switching to the second sprite and lifting the child 0.1 units. TapDown undoes that
 * look for every slot in the tapped row and applies it to the tapped slot. The static row1active
 * and row2active fields are what the start and retry buttons read as character IDs.
 */
using System;
using UnityEngine;

[Serializable]
public class characterSlot : MonoBehaviour
{
	public Sprite[] sprites;

	/// <summary>
	/// False puts the slot in the first row (row1active); true puts it in the second.
	/// </summary>
	public bool row;

	/// <summary>
	/// Compared with the saved choice; PlayerPrefs.GetInt returns 0 for a missing key, so on first
	/// run the slot with ID 0 in each row starts selected.
	/// </summary>
	public int ID;

	[NonSerialized]
	public static int row1active;

	[NonSerialized]
	public static int row2active;

	[NonSerialized]
	public static GameObject[] characterSlots;

	[NonSerialized]
	public GameObject playerChild;

	/// <summary>
	/// Stored in Start before any lift, so it is the resting spot that TapDown restores.
	/// </summary>
	public Vector3 playerChildPos;

	public virtual void Start()
	{
		characterSlots = GameObject.FindGameObjectsWithTag("CharacterSlot");
		foreach (Transform target in transform)
		{
			if (target.gameObject.tag == "Player")
			{
				playerChild = target.gameObject;
			}
		}
		// Needs a child tagged Player; without one, playerChild stays null here.
		playerChild.GetComponent<Animator>().speed = 0f;
		playerChildPos = playerChild.transform.position;
		if (!row && PlayerPrefs.GetInt("row1active") == ID)
		{
			playerChild.GetComponent<Animator>().speed = 1f;
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			playerChild.transform.position = playerChildPos + new Vector3(0f, 0.1f);
		}
		else if (row && PlayerPrefs.GetInt("row2active") == ID)
		{
			playerChild.GetComponent<Animator>().speed = 1f;
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			playerChild.transform.position = playerChildPos + new Vector3(0f, 0.1f);
		}
		row1active = PlayerPrefs.GetInt("row1active");
		row2active = PlayerPrefs.GetInt("row2active");
	}

	public virtual void TapDown()
	{
		if (soundCorner.enableSound)
		{
			GetComponent<AudioSource>().Play();
		}
		if (!row)
		{
			row1active = ID;
			PlayerPrefs.SetInt("row1active", ID);
			for (int i = 0; i < characterSlots.Length; i++)
			{
				// The null check skips destroyed slots; every slot in the row gets this tapped
				// slot's sprites[0], not its own.
				if (characterSlots[i] && !characterSlots[i].GetComponent<characterSlot>().row)
				{
					characterSlots[i].GetComponent<SpriteRenderer>().sprite = sprites[0];
					characterSlots[i].GetComponent<characterSlot>().playerChild.GetComponent<Animator>().speed = 0f;
					characterSlots[i].GetComponent<characterSlot>().playerChild.transform.position = characterSlots[i].GetComponent<characterSlot>().playerChildPos;
				}
			}
			playerChild.GetComponent<Animator>().speed = 1f;
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			playerChild.transform.position = playerChildPos + new Vector3(0f, 0.1f);
		}
		else
		{
			row2active = ID;
			PlayerPrefs.SetInt("row2active", ID);
			for (int i = 0; i < characterSlots.Length; i++)
			{
				if (characterSlots[i] && characterSlots[i].GetComponent<characterSlot>().row)
				{
					characterSlots[i].GetComponent<SpriteRenderer>().sprite = sprites[0];
					characterSlots[i].GetComponent<characterSlot>().playerChild.GetComponent<Animator>().speed = 0f;
					characterSlots[i].GetComponent<characterSlot>().playerChild.transform.position = characterSlots[i].GetComponent<characterSlot>().playerChildPos;
				}
			}
			playerChild.GetComponent<Animator>().speed = 1f;
			GetComponent<SpriteRenderer>().sprite = sprites[1];
			playerChild.transform.position = playerChildPos + new Vector3(0f, 0.1f);
		}
	}

	public virtual void Main()
	{
	}
}
