/*
 * Stores the runtime platform when constructed, and on Start lets the screen auto-rotate with both
 * portrait orientations turned off.
 */
using System;
using UnityEngine;

[Serializable]
public class touchManager : MonoBehaviour
{
	public RuntimePlatform platform;

	public Camera cameraObj;

	public touchManager()
	{
		platform = Application.platform;
	}

	public virtual void Start()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	public virtual void Main()
	{
	}
}
