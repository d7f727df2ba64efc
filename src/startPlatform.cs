using System;
using UnityEngine;

/// <summary>
/// Начальная платформа
/// </summary>
[Serializable]
public class startPlatform : MonoBehaviour
{
    [NonSerialized]
    public static GameObject obj;

    #region Main methods

    public virtual void Start()
    {
        // Only one start platform is tracked; if more exist, the last one to run Start wins.
        obj = gameObject;
    }

    #endregion Main methods

    #region Public procedures and functions

    /// <summary>
    /// Уничтожить платформу при смерти персонажа
    /// </summary>
    public static void DestroyIt()
    {
        // Called when the character dies; it removes the platform it started on.
        UnityEngine.Object.Destroy(obj);
    }

    #endregion Public procedures and functions
}
