/*
 * Builds a platform from an end piece, a number of middle blocks and another end piece, all
 * parented to this object, then sizes the BoxCollider2D to span them. When the platform's far end
 * passes two units left of the camera view, NextPlatform spawns a new prefab after the last
 * spawned one and destroys this one. The static lastObj, together with each platform's
 * addToPosition, decides where the next platform starts.
 */
using System;
using UnityEngine;

/// <summary>
/// Спаун платформ
/// </summary>
[Serializable]
public class platform : MonoBehaviour
{
    #region Public properties

    public GameObject platformEnd;
    public GameObject platformBlock;
    public int fixedSize = 20;
    /// <summary>
    /// Running spawn position for the pieces; Generate advances its x by one block width per block
    /// and once more for the final end piece.
    /// </summary>
    public Vector3 nextPos;

    [NonSerialized]
    public float addToPosition;
    [NonSerialized]
    public static Transform lastObj; //для проверки максимального расстояния между платформами
    public platform prefab;
    #endregion Public properties

    #region Main methods

    public virtual void Start()
    {
        camHalfHeight = Camera.main.orthographicSize;
        camHalfWidth = Camera.main.aspect * camHalfHeight;
        cameraObj = GameObject.Find("MainCamera").transform;
        nextPos = transform.position;
        // A fixedSize below 20 forces that block count; otherwise the count is 4 to 9, since the
        // integer max is exclusive.
        if (fixedSize < 20)
            Generate(fixedSize);
        else Generate(UnityEngine.Random.Range(4, 10));
    }

    #endregion Main methods

    #region Private procedures and functions

    private Transform cameraObj;
    private float camHalfHeight;
    private float camHalfWidth;
    
    #endregion Private procedures and functions

    #region Public methods

    public virtual void Update()
    {
        if (cameraObj)
            if (transform.position.x + addToPosition < cameraObj.position.x - camHalfWidth - 2)
                NextPlatform();
    }

    public virtual void Generate(int size)
    {
        float x = 0;

        //генератор стартовой платформы
        var newObj = (GameObject)UnityEngine.Object.Instantiate(platformEnd, nextPos, Quaternion.identity);
        newObj.transform.parent = transform;

        // основной блок
        GameObject newObj2 = null;
        for (int i = 0; i < size; i++)
        {
            newObj2 = (GameObject)UnityEngine.Object.Instantiate(platformBlock, nextPos, Quaternion.identity);
            // The start end piece and the first block share the same position; each later block
            // starts one width further right.
            nextPos.x += ((SpriteRenderer)newObj2.GetComponent(typeof(SpriteRenderer))).sprite.bounds.size.x;
            newObj2.transform.parent = transform;
            // After the loop, x holds the last block's width, which serves as the unit width for
            // the collider below.
            x = ((SpriteRenderer)newObj2.GetComponent(typeof(SpriteRenderer))).sprite.bounds.size.x;
        }
        //генератор финишной платформы
        nextPos.x += ((SpriteRenderer)newObj2.GetComponent(typeof(SpriteRenderer))).sprite.bounds.size.x;
        var newObj3 = (GameObject)UnityEngine.Object.Instantiate(platformEnd, nextPos, Quaternion.identity);
        newObj3.transform.parent = transform;

        //коллайдер     
        float newSize = (size + 2) * x;
        Vector2 colliderSize = ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).size;
        colliderSize.x = newSize;
        ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).size = colliderSize;
        float newCenter = size * x * 0.5f;
        Vector2 colliderOffset = ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).offset;
        colliderOffset.x = newCenter;
        ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).offset = colliderOffset;

        // addToPosition equals (size+1) times the width, which is where the far end piece sits (5
        // in the example); Update uses it to find the platform's end.
        addToPosition = ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).size.x - x;

    }

    public virtual void NextPlatform()
    {
        platform newObj;
        // The first spawn goes 27.9 units past this platform. Later spawns go 3 units beyond the
        // far end piece of the last spawned platform, using that platform's addToPosition.
        if (lastObj == null)
            newObj = (platform)UnityEngine.Object.Instantiate(prefab,
                            new Vector3(transform.position.x + 27.9f, transform.position.y, transform.position.z),
                            transform.rotation);
        else newObj = (platform)UnityEngine.Object.Instantiate(prefab,
                        new Vector3(lastObj.position.x + ((platform)(lastObj.gameObject.GetComponent(typeof(platform)))).addToPosition + 3, transform.position.y, transform.position.z),
                        transform.rotation);
        // The newest spawned platform becomes lastObj, so the next gap is measured from it.
        lastObj = (newObj.transform);
        newObj.transform.parent = transform.parent;
        UnityEngine.Object.Destroy(gameObject);
    }

    #endregion Public methods
}
