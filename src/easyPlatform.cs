/*
 * Recycles a platform piece. Once the piece is more than two units left of the camera view, it
 * clones itself further right and destroys itself. The shared static lastObj chains the clones, so
 * each one lands 8.5 units after the previous.
 */
using System;
using UnityEngine;

/// <summary>
/// Спаун объектов платформ
/// </summary>
[Serializable]
public class easyPlatform : MonoBehaviour
{
    [NonSerialized]
    public static Transform lastObj; //для проверки максимального расстояния между платформами 

    #region Private properties

    private Transform cameraObj;
    private float camHalfHeight;
    private float camHalfWidth;

    #endregion Private properties

    #region Main methods

    public virtual void Awake()
    {
        camHalfHeight = Camera.main.orthographicSize;
        camHalfWidth = Camera.main.aspect * camHalfHeight;
        cameraObj = GameObject.Find("MainCamera").transform;
    }

    public virtual void Update()
    {
        // For example, with the camera at x 0 and a half width of 8.9, the piece is recycled once
        // it is left of -10.9.
        if (transform.position.x < cameraObj.position.x - camHalfWidth - 2)
        {
            GameObject newObj;
            // The first recycle has no earlier clone, so it jumps 25 units ahead of this piece
            // instead.
            if (lastObj == null)
                newObj = (GameObject)UnityEngine.Object.Instantiate(gameObject,
                                new Vector3(transform.position.x + 25, transform.position.y, transform.position.z),
                                transform.rotation);
            else newObj = (GameObject)UnityEngine.Object.Instantiate(gameObject,
                            new Vector3(lastObj.position.x + 8.5f, transform.position.y, transform.position.z),
                            transform.rotation);
            lastObj = newObj.transform;
            newObj.transform.parent = transform.parent;
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    #endregion Main methods
}
