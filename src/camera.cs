/*
 * Holds a target transform and an x offset set in the inspector; Update does nothing with them.
 */
using System;
using UnityEngine;

[Serializable]
public class camera : MonoBehaviour
{
    #region Public properties

    public Transform target;
    public float xOffset;

    #endregion Public properties

    #region Main methods

    public virtual void Update()
    {
    }

    #endregion Main methods
}
