/*
 * Scales the parent canvas by dragging. A pointer press on this element sets a static flag. While
 * the flag is set, each frame turns the pointer's world position into the canvas's localScale.
 * That position is clamped to the visible area and then kept between 0.1 and 2 on each axis. A
 * pointer release clears the flag.
 */
using UnityEngine;
using LukeWaffel.AndroidGallery;
using UnityEngine.EventSystems;
using UnityEngine.UI;




public class Zoom : MonoBehaviour ,IPointerDownHandler ,IPointerUpHandler{
	private Vector3 screenBegin;
	private Vector3 screenEnd;


	private Vector3 heightEnd;

	/// <summary>
	/// The flag is static, so one press turns on scaling for every Zoom instance whose parent
	/// canvas is enabled, until any release clears it.
	/// </summary>
	public static  bool scaleFlag=false;
	// Use this for initialization
	void Start () {
		// World point of the screen's bottom-left corner; its negated x and y become the upper
		// clamp limits.
		screenBegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		screenEnd=new Vector3(screenBegin.x*-1,0,0);

		heightEnd = new Vector3 (0, screenBegin.y*-1, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (scaleFlag == true) {


			Canvas b = GetComponentInParent<Canvas> ();
			if (b.enabled) {
				Vector3 size = b.transform.localScale;
				
				Vector3 mPos = new Vector3(Input.mousePosition.x , Input.mousePosition.y);
 				
				mPos = Camera.main.ScreenToWorldPoint(mPos);
								
				// The pointer position itself becomes the scale: x from 0 to the screen
				// half-width, y from 0 to the half-height.
				mPos.x = Mathf.Clamp(mPos.x, 0f, screenEnd.x);
				mPos.y = Mathf.Clamp(mPos.y, 0f, heightEnd.y);

                // With x and y limits of 2.8 and 5, a pointer at world (3.5, 0.05) clamps to (2.8,
                // 0.05), then becomes (2, 0.1, 0) through the cap and floor below.
                b.transform.localScale = new Vector3(mPos.x, mPos.y , 0);
                // Caps each axis at 2 so the canvas cannot grow past twice its size.
                if (b.transform.localScale.x > 2 || b.transform.localScale.x < -2)
                {
                    b.transform.localScale = new Vector3(2, b.transform.localScale.y, 0);
                }
                if (b.transform.localScale.y > 2 || b.transform.localScale.y < -2)
                {
                    b.transform.localScale = new Vector3(b.transform.localScale.x, 2, 0);
                }

                // Raises an axis below 0.1 to 0.1 so the canvas never collapses to zero scale.
                if (b.transform.localScale.x < 0.1f)
                {
                    if (b.transform.localScale.x > -0.1f)
                    {
                        b.transform.localScale = new Vector3(0.1f, b.transform.localScale.y, 0);
                    }
                }
                if (b.transform.localScale.y < 0.1f)
                {
                    if (b.transform.localScale.y > -0.1f)

                    {
                        b.transform.localScale = new Vector3(b.transform.localScale.x, 0.1f, 0);
                    }
                }
            }

		}
	}

	public void OnPointerDown(PointerEventData data) { 

		scaleFlag = true;

	}
	public void OnPointerUp(PointerEventData data) 
	{
		scaleFlag = false;

	}

}
