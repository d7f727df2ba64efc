/*
 * Keeps an endless row of buildings scrolling. Each building picks a sprite when it wakes. Once it
 * passes the camera's left edge, it clones itself after the most recent building and destroys
 * itself. The static lastObj holds the newest clone so the next one lines up behind it.
 */
using UnityEngine;
using System;

[Serializable]
public class building : MonoBehaviour
{
	public Sprite[] sprites;
	public Transform cameraObj;
	/// <summary>
	/// Any value past the last sprite index picks a random sprite; only 10 also allows the random
	/// nudge.
	/// </summary>
	public int fixedSprite=10;
	private SpriteRenderer spriter;
	private float xSize;
	private float camHalfHeight;
	private float camHalfWidth;
	[NonSerialized]
	public static Transform lastObj;
	
	public virtual void Awake(){
	camHalfHeight = cameraObj.GetComponent<Camera>().orthographicSize;
	camHalfWidth = cameraObj.GetComponent<Camera>().aspect * camHalfHeight;
	spriter = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	if(fixedSprite>sprites.Length-1){spriter.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];}else{
		spriter.sprite = sprites[fixedSprite];
		}
	xSize = spriter.sprite.bounds.size.x;
	float rand = UnityEngine.Random.value;
	// About 30% of buildings shift right by the roll itself, between 0.7 and 1 unit.
	if(rand>0.7f && fixedSprite==10){
				var tempPosition = transform.position;
		tempPosition.x+=rand;
		transform.position=tempPosition;
		}
}
	
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		if(transform.position.x<cameraObj.position.x-camHalfWidth){
				GameObject newObj;
			// Set before cloning: the clone's Awake picks its sprite during Instantiate.
			fixedSprite=10;
			if(lastObj==null){
					var tempObj = GameObject.Find("BuildingLast");
					float newX = tempObj.transform.position.x+0.1f; 
					newObj  = (GameObject)Instantiate(this.gameObject, new Vector3(newX, transform.position.y, transform.position.z), transform.rotation);
				}else{
					newObj  = (GameObject)Instantiate(this.gameObject, new Vector3(lastObj.position.x, transform.position.y, transform.position.z), transform.rotation);
				}
			lastObj = newObj.transform;
			// The clone moves right by its own sprite width from the previous building's x.
			float xToSet=newObj.transform.position.x + ((SpriteRenderer)newObj.GetComponent(typeof(SpriteRenderer))).sprite.bounds.size.x;
				var tempPosition = newObj.transform.position;
					tempPosition.x=xToSet;
					newObj.transform.position=tempPosition;
			newObj.transform.parent = this.transform.parent;
			Destroy(gameObject);
			}
	}
}
