/*
 * Lays out the results texts when this object is shown and restores them when it is hidden. When
 * score.madeRecord is set, OnEnable shows the renderer and particles and puts the texts at y
 * -0.81. Otherwise it hides both, lowers the texts to -1.05, and enlarges, recolors and nudges
 * down each personal-best text. OnDisable resets sizes and colors and pins the first two best
 * texts to fixed local heights, undoing either path.
 */
using System;
using UnityEngine;

[Serializable]
public class cup : MonoBehaviour
{
	public Color failTextColor;

	public Transform texts;

	public bestScore[] personalBests;

	public GameObject particles;

	public virtual void OnEnable()
	{
		if (score.madeRecord && texts != null)
		{
			GetComponent<Renderer>().enabled = true;
			Vector3 position = texts.position;
			position.y = -0.81f;
			texts.position = position;
			particles.SetActive(true);
		}
		else if (texts != null)
		{
			GetComponent<Renderer>().enabled = false;
			Vector3 position = texts.position;
			position.y = -1.05f;
			texts.position = position;
			particles.SetActive(false);
			for (int i = 0; i < personalBests.Length; i++)
			{
				// Size follows screen height. For example, defaultSize 20, defaultWidth 640 and a
				// 1280-pixel-high screen give (20+7)*1280/640 = 54, against 40 on disable.
				personalBests[i].gameObject.GetComponent<GUIText>().fontSize = Mathf.RoundToInt((personalBests[i].defaultSize + 7) * Screen.height / (personalBests[i].defaultWidth * 1f));
				personalBests[i].gameObject.GetComponent<GUIText>().color = new Color(0.8f, 0.3f, 0.1f, 1f);
				Vector3 bestPosition = personalBests[i].transform.position;
				bestPosition.y -= 0.05f;
				personalBests[i].transform.position = bestPosition;
			}
			// Needs at least two entries; the second text drops a further 0.045, which makes 0.095
			// in all.
			Vector3 secondPosition = personalBests[1].transform.position;
			secondPosition.y -= 0.045f;
			personalBests[1].transform.position = secondPosition;
		}
	}

	public virtual void OnDisable()
	{
		if (texts != null)
		{
			Vector3 position = texts.position;
			position.y = -0.81f;
			texts.position = position;
			for (int i = 0; i < personalBests.Length; i++)
			{
				personalBests[i].gameObject.GetComponent<GUIText>().fontSize = Mathf.RoundToInt(personalBests[i].defaultSize * Screen.height / (personalBests[i].defaultWidth * 1f));
				personalBests[i].gameObject.GetComponent<GUIText>().color = Color.black;
			}
			Vector3 firstLocalPosition = personalBests[0].transform.localPosition;
			firstLocalPosition.y = 1.5821f;
			personalBests[0].transform.localPosition = firstLocalPosition;
			Vector3 secondLocalPosition = personalBests[1].transform.localPosition;
			secondLocalPosition.y = 1.5283f;
			personalBests[1].transform.localPosition = secondLocalPosition;
		}
	}

	public virtual void Main()
	{
	}
}
