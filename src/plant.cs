/*
 * Gives a plant decoration a random sprite that differs from the previous plant's. Once the plant
 * falls ten units behind the camera, it clones itself ahead and destroys itself. The static
 * lastObj and lastSprite link successive clones across all plant instances.
 */
using System;
using UnityEngine;

/// <summary>
/// Спаун объектов растений
/// </summary>
[Serializable]
public class plant : MonoBehaviour
{
    #region Public properties

    public Sprite[] sprites;
    public Transform cameraObj;
    [NonSerialized]

    public static Transform lastObj; //для проверки максимального расстояния между растениями 
    [NonSerialized]
    public static int lastSprite; //для проверки того же спрайта что и предыдущий

    #endregion Public properties 

    #region Private methods

    private SpriteRenderer spriter;
    private float xSize;
    private int spriteNumber;

    #endregion Private methods

    #region Main methods

    public virtual void Awake()
    {
        spriter = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        // The width is read from the sprite set on the object before a random one is assigned.
        xSize = spriter.sprite.bounds.size.x;

        //выбор спрайта
        while (true)
        {
            // Integer Random.Range excludes the max, so the index runs from 0 to Length-1, and it
            // is rerolled until it differs from the last plant's.
            spriteNumber = UnityEngine.Random.Range(0, sprites.Length);
            if (spriteNumber != lastSprite)
                break;
        }
        lastSprite = spriteNumber;
        spriter.sprite = sprites[spriteNumber];
    }

    public virtual void Update()
    {
        if (transform.position.x < cameraObj.position.x - 10)
        {
            GameObject newObj;
            if (lastObj == null)
                newObj = (GameObject)UnityEngine.Object.Instantiate(gameObject,
                                new Vector3(cameraObj.position.x + UnityEngine.Random.Range(10, 13), transform.position.y, transform.position.z),
                                transform.rotation);
            else newObj = (GameObject)UnityEngine.Object.Instantiate(gameObject,
                            new Vector3(lastObj.position.x + UnityEngine.Random.Range(4, 8), transform.position.y, transform.position.z),
                            transform.rotation);
            lastObj = newObj.transform;
            newObj.transform.parent = transform.parent;
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    #endregion Main methods
}
