/*
 * Tilts the object toward a random z angle. Once score.points exceeds level1 and two seconds have
 * passed since score.timeOffset, CameraRotate picks an angle from -50 to 49 and holds it for three
 * seconds. Update eases the rotation toward that angle every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Поворот камеры
/// </summary>
[Serializable]
public class rotator : MonoBehaviour
{
    public int level1;

    public bool isRotating;
    public float destinationRot;

    #region Main methods

    public virtual void Start()
    {}

    public virtual void Update()
    {
        if (score.points > level1)
            if (!isRotating)
                if (Time.timeSinceLevelLoad - score.timeOffset <= 2)
                {
                    //нечего надо
                }
                else StartCoroutine(CameraRotate());

        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, destinationRot), Time.deltaTime * 3);

    }

    public virtual IEnumerator CameraRotate()
    {
        if (!isRotating)
            destinationRot = UnityEngine.Random.Range(-50, 50);
        // StartCoroutine runs up to the first yield at once, so this flag stops Update from
        // starting more coroutines during the wait.
        isRotating = true;
        yield return new WaitForSeconds(3);
        isRotating = false;
    } 

    #endregion Main methods
}
