/*
 * Runs the score while doScript is set: three points per second of level time since timeOffset,
 * with game speed rising as points grow. Beating the stored best saves it at once. The first time
 * a run beats it, the newRecord effect starts and madeRecord is set; the buttons clear that flag.
 */
using System;
using UnityEngine;

[Serializable]
public class score : MonoBehaviour
{
	public bool doScript;

	public float defaultSize;

	public float defaultWidth;

	public GUIText[] outlineTexts;

	[NonSerialized]
	public static int points;

	[NonSerialized]
	public static int bestScore;

	[NonSerialized]
	public static float timeOffset;

	[NonSerialized]
	public static bool madeRecord;

	public virtual void Awake()
	{
		timeOffset = 0f;
		GetComponent<GUIText>().fontSize = Mathf.RoundToInt(defaultSize * Screen.height / (defaultWidth * 1f));
		bestScore = PlayerPrefs.GetInt("bestScore");
		for (int i = 0; i < outlineTexts.Length; i++)
		{
			outlineTexts[i].fontSize = Mathf.RoundToInt(defaultSize * Screen.height / (defaultWidth * 1f));
		}
	}

	public virtual void Update()
	{
		if (doScript)
		{
			// Uses the previous frame's points: 0 gives 1.0, 500 gives 2.0, and from 650 on it
			// stays at 2.3.
			Time.timeScale = Mathf.Min(1f + points * 0.002f, 2.3f);
			points = (int)((Time.timeSinceLevelLoad - timeOffset) * 3f);
			GetComponent<GUIText>().text = string.Empty + points.ToString("00000");
			for (int i = 0; i < outlineTexts.Length; i++)
			{
				outlineTexts[i].text = GetComponent<GUIText>().text;
			}
			if (points > bestScore)
			{
				bestScore = points;
				PlayerPrefs.SetInt("bestScore", points);
				if (!madeRecord)
				{
					StartCoroutine_Auto(newRecord.Achieve());
				}
				madeRecord = true;
			}
		}
	}

	public static void UpdateTime()
	{
		timeOffset = Time.timeSinceLevelLoad;
	}

	public virtual void Main()
	{
	}
}
