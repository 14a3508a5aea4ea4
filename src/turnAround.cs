/*
 * Rotates the parent canvas by dragging. A press sets a static flag, and while it holds, each
 * frame sets the enabled canvas's z angle from the pointer position.
 */
using UnityEngine;
using LukeWaffel.AndroidGallery;
using UnityEngine.EventSystems;

public class turnAround : MonoBehaviour,IPointerDownHandler ,IPointerUpHandler{

	public static float angleNow=1;
	public static bool turnFlag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (turnFlag == true) {
			Canvas myCan = GetComponentInParent<Canvas> ();
			if (myCan.enabled) {
				// The angle is the pointer's pixel x plus y, so a pointer at (300, 500) gives 800
				// degrees, the same rotation as 80.
				myCan.transform.eulerAngles = new Vector3 (0, 0, (Input.mousePosition.x + Input.mousePosition.y));
			}
		}
	}


	public void OnPointerDown(PointerEventData data) { 

		turnFlag = true;

	}
	public void OnPointerUp(PointerEventData data) 
	{
		turnFlag = false;

	}
}
