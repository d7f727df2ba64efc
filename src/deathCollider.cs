/*
 * When an object tagged Player hits this collider, it swaps the active state of the listed objects
 * and tells adMob to count. It then stops score updates, destroys the start platform and sets time
 * scale back to 1.
 */
using System;
using UnityEngine;

/// <summary>
///  Коллайдер сценариев после смерти
/// </summary>
[Serializable]
public class deathCollider : MonoBehaviour
{
    public GameObject[] nextObjects;
    public GameObject[] nextObjectsOff;
    #region Public properties

    public GameObject scoreText;
    public GameObject adMob;

    #endregion Public properties

    #region Main methods

    public virtual void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
			foreach (GameObject nextObject in nextObjects){
            	nextObject.SetActive(true);
			}
			foreach (GameObject nextObjectOff in nextObjectsOff){
            	nextObjectOff.SetActive(false);
			}
            // SendMessage needs a Counter method on some component of adMob; without one, Unity
            // logs an error.
            adMob.SendMessage("Counter");
            ((score) scoreText.GetComponent(typeof(score))).doScript = false;
            startPlatform.DestroyIt();
            
            Time.timeScale = 1;
        }
    }

    #endregion Main methods
}
