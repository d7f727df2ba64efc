using System;
using UnityEngine;

[Serializable]
public class cup : MonoBehaviour
{
	public Color failTextColor;

	public Transform texts;

	public bestScore[] personalBests;

	public GameObject particles;

	/// <summary>
	/// Result screen: with a record the cup, particles and texts at y -0.81 show; otherwise the
	/// texts drop to -1.05 and the best scores grow and turn orange.
	/// </summary>
	public virtual void OnEnable()
	{
		if (score.madeRecord && texts != null)
		{
			GetComponent<Renderer>().enabled = true;
			float num = -0.81f;
			Vector3 position = texts.position;
			position.y = num;
			texts.position = position;
			particles.SetActive(true);
		}
		else if (texts != null)
		{
			GetComponent<Renderer>().enabled = false;
			float num = -1.05f;
			Vector3 position = texts.position;
			position.y = num;
			texts.position = position;
			particles.SetActive(false);
			bestScore[] array = personalBests;
			float num2 = default(float);
			for (int i = 0; i < array.Length; i++)
			{
				// Same scaling as score: defaultSize + 7 times screen height over defaultWidth,
				// e.g. (30+7)*1080/640 ≈ 62.
				array[i].gameObject.GetComponent<GUIText>().fontSize = Mathf.RoundToInt((array[i].defaultSize + 7) * Screen.height / (array[i].defaultWidth * 1f));
				array[i].gameObject.GetComponent<GUIText>().color = new Color(0.8f, 0.3f, 0.1f, 1f);
				num2 = array[i].transform.position.y - 0.05f;
				Vector3 position3 = array[i].transform.position;
				position3.y = num2;
				array[i].transform.position = position3;
			}
			// The second best-score text moves a further 0.045 below the shared 0.05 shift.
			float num4 = personalBests[1].transform.position.y - 0.045f;
			Vector3 position4 = personalBests[1].transform.position;
			position4.y = num4;
			personalBests[1].transform.position = position4;
		}
	}

	/// <summary>
	/// Restores texts, font sizes, colours and the fixed local heights so the next OnEnable starts
	/// from the same layout.
	/// </summary>
	public virtual void OnDisable()
	{
		if (texts != null)
		{
			float num = -0.81f;
			Vector3 position = texts.position;
			position.y = num;
			texts.position = position;
			bestScore[] array = personalBests;
			float num3 = default(float);
			float num4 = default(float);
			for (int i = 0; i < array.Length; i++)
			{
				array[i].gameObject.GetComponent<GUIText>().fontSize = Mathf.RoundToInt(array[i].defaultSize * Screen.height / (array[i].defaultWidth * 1f));
				array[i].gameObject.GetComponent<GUIText>().color = Color.black;
			}
			num3 = 1.5821f;
			Vector3 localPosition3 = personalBests[0].transform.localPosition;
			localPosition3.y = num3;
			personalBests[0].transform.localPosition = localPosition3;
			num4 = 1.5283f;
			Vector3 localPosition4 = personalBests[1].transform.localPosition;
			localPosition4.y = num4;
			personalBests[1].transform.localPosition = localPosition4;
		}
	}

	public virtual void Main()
	{
	}
}
