/*
 * Each touch that begins or ends, and in the editor the left mouse button, is turned into a world
 * point through cam and tested with a zero-length 2D raycast filtered by mask. The collider hit
 * gets a TapDown or TapUp message, and objects without that method are skipped.
 */
using UnityEngine;

public class NewTouchManager : MonoBehaviour {
	public Camera cam;
	public LayerMask mask;

	void Update () {
		// Every touch is checked separately, so two fingers landing in one frame send two
		// messages.
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch (i).phase == TouchPhase.Began)
			{
				checkTouchDown(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));
			}
			if (Input.GetTouch (i).phase == TouchPhase.Ended)
			{
				checkTouchUp(new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0));
			}
		}

		if (Application.isEditor) {
			if(Input.GetMouseButtonDown(0))
			{
				checkTouchDown(Input.mousePosition);
			}
			if(Input.GetMouseButtonUp(0))
			{
				checkTouchUp(Input.mousePosition);
			}
		}
	}
	void checkTouchDown(Vector3 pos)
	{
		// The z of 0 means zero distance from the camera, so x and y map correctly only for an
		// orthographic cam.
		Vector3 worldPos= cam.ScreenToWorldPoint (pos);
		print (worldPos);
		Vector2 touchPos = new Vector2 (worldPos.x, worldPos.y);
		// A press hits only the masked collider it lies inside; empty space hits nothing.
		RaycastHit2D hit = Physics2D.Raycast (touchPos, Vector2.zero,Mathf.Infinity,mask);

		if (hit.collider) {
			print(hit.transform.gameObject.name);
			hit.transform.gameObject.SendMessage("TapDown",SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Release is tested on its own, so pressing on one object and releasing over another sends
	/// TapDown and TapUp to different objects.
	/// </summary>
	void checkTouchUp(Vector3 pos)
	{
		
		Vector3 worldPos= cam.ScreenToWorldPoint (pos);
		Vector2 touchPos = new Vector2 (worldPos.x, worldPos.y);
		RaycastHit2D hit = Physics2D.Raycast (touchPos, Vector2.zero,Mathf.Infinity,mask );

		if (hit.collider) {
			print(hit.transform.gameObject.name);
			hit.transform.gameObject.SendMessage("TapUp",SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
