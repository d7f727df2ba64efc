/*
 * Passes a tap on this collider to the assigned character's Jump.
 */
using System;
using UnityEngine;

[Serializable]
public class jumpCollider : MonoBehaviour
{
	public character player;

	public virtual void TapDown()
	{
		player.Jump();
	}

	public virtual void Main()
	{
	}
}
