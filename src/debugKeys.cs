/*
 * Debug shortcuts: R reloads the current scene, and E does the same and also wipes all
 * PlayerPrefs.
 */
using System;
using UnityEngine;

/// <summary>
/// Клавиши отладки
/// </summary>
[Serializable]
public class debugKeys : MonoBehaviour
{
    #region Main methods

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Time scale carries over across scene loads, so it is set back to 1 before the
            // reload.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevelName);
        }
        
        if (Input.GetKeyDown(KeyCode.E))
        {
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevelName);
            PlayerPrefs.DeleteAll();
        }
    }

    #endregion Main methods
}
