/*
 * Scales the GUIText font to the screen height once at start. While doScript is set, it shows
 * score.bestScore padded to five digits.
 */
using System;
using UnityEngine;

[Serializable]
public class bestScore : MonoBehaviour
{
    #region Public variables

    public bool doScript;
    public float defaultSize;
    public float defaultWidth;
    public GUIText[] outlineTexts;

    #endregion Public variables

    #region Main methods

    public virtual void Start()
    {
        // For example, defaultSize 40 and defaultWidth 800 on a screen 1600 pixels high give a
        // font size of 80.
        GetComponent<GUIText>().fontSize = (Mathf.RoundToInt(defaultSize * Screen.height /
                                           (defaultWidth*1f)));
    }

    public virtual void Update()
    {
        if (doScript) GetComponent<GUIText>().text = "" + score.bestScore.ToString("00000");
    }

    #endregion Main methods
}
