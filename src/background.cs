/*
 * Gives a background tile a random sprite. Once the tile's origin passes the left edge of the
 * camera view, it clones itself two tile widths to the right and destroys itself, so tiles keep
 * leapfrogging.
 */
using System;
using UnityEngine;
/// <summary>
/// Спаун фона
/// </summary>
[Serializable]
public class background : MonoBehaviour
{
    #region Public properties

    public Sprite[] sprites;
    public Transform cameraObj;

    #endregion Public properties

    #region Private properties

    private SpriteRenderer spriter;
    private float xSize;
    private float camHalfHeight;
    private float camHalfWidth;

    #endregion Private properties

    #region Main methods

    public virtual void Awake()
    {
        spriter = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
        // chosen; the clone runs Awake again and picks anew.
        spriter.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];

        xSize = spriter.sprite.bounds.size.x;
        camHalfHeight = Camera.main.orthographicSize;
        // For an orthographic camera the half width is aspect times half height; for example,
        // aspect 16:9 with size 5 gives about 8.9 units.
        camHalfWidth = Camera.main.aspect * camHalfHeight;
    }

    public virtual void Update()
    {
        //если испарился, заспауним
        if (transform.position.x < cameraObj.position.x - camHalfWidth)
        {
            GameObject newObj;
            newObj = (GameObject)UnityEngine.Object.Instantiate(gameObject,
                            new Vector3(transform.position.x + xSize * 2, transform.position.y, transform.position.z),
                            transform.rotation);
            newObj.transform.parent = transform.parent;
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    #endregion Main methods
}
