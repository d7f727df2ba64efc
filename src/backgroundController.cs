/*
 * Moves the object each frame by speed times frame time along transform.right, so the motion does
 * not depend on frame rate.
 */
using System;
using UnityEngine;
/// <summary>
/// Движение фона
/// </summary>
[Serializable]
public class backgroundController : MonoBehaviour
{
    public float speed = 3;

    #region Main methods

    public virtual void Start()
    {}

    public virtual void Update()
    {
        transform.Translate(transform.right * speed * Time.deltaTime);
    }

    #endregion Main methods
}
