/*
 * Copies the parent's GUIText text into this one each frame and writes only when the two differ;
 * the parent must carry a GUIText.
 */
using System;
using UnityEngine;

[Serializable]
public class outlineText : MonoBehaviour
{
	private GUIText parentText;

	public virtual void Awake()
	{
		parentText = transform.parent.gameObject.GetComponent<GUIText>();
	}

	public virtual void Update()
	{
		if (parentText.text != GetComponent<GUIText>().text)
		{
			GetComponent<GUIText>().text = parentText.text;
		}
	}

	public virtual void Main()
	{
	}
}
