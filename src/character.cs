/*
 * Runs one of two player characters. It gives the body a starting horizontal velocity and jumps on
 * Q or W depending on ID. It tracks grounded through collision enter and exit events, pausing the
 * Animator while airborne. Jump and land sounds are scaled by soundCorner.volume.
 */
using System;
using UnityEngine;

[Serializable]
public class character : MonoBehaviour
{
    #region Public properties

    public int ID;
    public int speed = 5;
    public int jump = 5;
    public bool grounded;
    public AudioClip jumpSound;
    public AudioClip landSound;
    public AnimationClip nextObjects;
    public Vector3 characterPos;
    public GameObject tapForJump;

    #endregion Public properties

    #region Main methods

    public virtual void Start()
    {
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        velocity.x = speed;
        GetComponent<Rigidbody2D>().velocity = velocity;
        // The spawn point is saved so that ResetPosition can put the character back there.
        characterPos = transform.position;
    }

    public virtual void Update()
    {
        if (ID == 0 && grounded && Input.GetKeyDown(KeyCode.Q))
            Jump();
        if (ID == 1 && grounded && Input.GetKeyDown(KeyCode.W))
            Jump();

        if (tapForJump.activeInHierarchy)
        {
        }
    }

    public virtual void Jump()
    {
        if (grounded)
        {
            // Only the y component is replaced, so the horizontal run speed set in Start is kept
            // through the jump.
            Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
            velocity.y = jump;
            GetComponent<Rigidbody2D>().velocity = velocity;
            grounded = false;
            ((Animator) GetComponent(typeof(Animator))).speed = 0;
            GetComponent<AudioSource>().PlayOneShot(jumpSound, 0.6f * soundCorner.volume);
        }
    }

    public virtual void OnCollisionEnter2D()
    {
        grounded = true;
        ((Animator) GetComponent(typeof(Animator))).speed = 1;
        // No land sound plays for collisions within half a second after score.timeOffset; later
        // landings play it at full clip volume.
        if (Time.timeSinceLevelLoad - score.timeOffset <= 0.5f)
        {
            //Dirty Workaround..
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(landSound, 1 * soundCorner.volume);
        }
    }

    public virtual void OnCollisionExit2D()
    {
        // Any collision exit clears grounded and pauses the animation, even if another contact
        // still remains.
        grounded = false;
        ((Animator) GetComponent(typeof(Animator))).speed = 0;
    }

    public virtual void ResetPosition()
    {
        transform.position = characterPos;
    }

    #endregion Main methods
}
