/*
 * A pressable sprite button. TapDown swaps in the pressed sprite and plays a click, and moving the
 * pointer off the button reverts it. TapUp acts only if the button is still pressed: it toggles
 * the listed objects, resumes time and hides the parent menu.
 */
using System;
using UnityEngine;

[Serializable]
public class characterChooseButton : MonoBehaviour
{
    public Sprite[] sprites;
    public GameObject[] nextObjects;
    public GameObject[] nextObjectsOff;
    public virtual void TapDown()
    {
        ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).sprite = sprites[1];
        if (soundCorner.enableSound)
            GetComponent<AudioSource>().Play();
    }

    public virtual void OnMouseExit()
    {
        // Because leaving the button reverts the sprite, a release after dragging off does
        // nothing, since TapUp checks for the pressed sprite.
        if (((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).sprite == sprites[1])
            ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).sprite = sprites[0];
    }

    public virtual void TapUp()
    {
        if (((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).sprite == sprites[1])
        {
			foreach (GameObject nextObject in nextObjects){
            	nextObject.SetActive(true);
			}
			foreach (GameObject nextObjectOff in nextObjectsOff){
            	nextObjectOff.SetActive(false);
			}
            ((SpriteRenderer) GetComponent(typeof(SpriteRenderer))).sprite = sprites[0];
            Time.timeScale = 1;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
