/*
 * Each time the object is enabled, it sends HideBanner to go if one is set. Then, if sound is on,
 * it plays a win or fail clip depending on score.madeRecord.
 */
using System;
using UnityEngine;

[Serializable]
public class awakeAudioPlay : MonoBehaviour
{
    #region Public properties

    public AudioClip win;
    public AudioClip fail;

    public GameObject go;

    #endregion Public properties

    #region Main methods

    public virtual void OnEnable()
    {
        if (go != null)
	        go.SendMessage("HideBanner");

        if (soundCorner.enableSound)
            if (score.madeRecord)
            {
                // The win clip plays at a lower pitch and at 0.4 volume, while the fail clip plays
                // at normal pitch and full volume.
                GetComponent<AudioSource>().pitch = 0.87f;
                GetComponent<AudioSource>().PlayOneShot(win , .4f);
            }
            else
            {
                GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().PlayOneShot(fail, 1);
            }
    }

    public virtual void Update()
    {
    }

    #endregion Main methods
}
