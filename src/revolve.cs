/*
 * Drag-to-move for jewel sprites placed by displayJewel. A mouse press hides every scaler and
 * rotation editor canvas and records the time. It also switches off the collider, revolve script
 * and canvas of every other jewel, then sets a static move flag if this jewel's canvas is visible.
 * While the flag is set, Update moves the parent canvas to the pointer once the press has lasted
 * 0.15 s. On release, the other jewels get their colliders and scripts back, but their canvases
 * stay hidden. A press shorter than 0.15 s counts as a tap and toggles this jewel's canvas.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class revolve : MonoBehaviour {

	private Vector3 screenBegin;
	private Vector3 screenEnd;

	private Vector3 heightEnd;

	/// <summary>
	/// Static timing and flag fields are shared by every revolve instance, so one press and release
	/// drives them all.
	/// </summary>
	public static float timeStartInterval;
	public static float timeStopInterval;
	public static  bool moveFlag=false;
	// Use this for initialization
	void Start () {

		screenBegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		screenEnd=new Vector3(screenBegin.x*-1,0,0);

		heightEnd = new Vector3 (0, screenBegin.y*-1, 0);
	}


	void Update(){
		if (moveFlag == true)
        {

            Canvas b = GetComponentInParent<Canvas>();
            // The 0.15 s wait keeps a tap from moving anything: pressed at 10.00, nothing moves at
            // 10.10, and the canvas follows the pointer from 10.20 on.
            if (b != null && Time.time - timeStartInterval > 0.15f && b == gameObject.GetComponentInParent<Canvas>())
            {
                Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                mousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 0));

                // Clamps to the visible area on both sides of the origin, so the canvas cannot be
                // dragged off-screen.
                mousePos.x = Mathf.Clamp(mousePos.x, -screenEnd.x, screenEnd.x);
                mousePos.y = Mathf.Clamp(mousePos.y, -heightEnd.y, heightEnd.y);

                // Moves the whole parent canvas rather than this object, so the sprite and its
                // editors travel together, at z 0.
                b.transform.position = new Vector3(mousePos.x, mousePos.y, 0);
            }
        }
	}

	public void OnMouseDown(){


		// Hides every open scaler and rotation editor before a new interaction begins.
		foreach (GameObject wr in GameObject.FindGameObjectsWithTag ("scalerEditor")) {

			Canvas gs = wr.GetComponent <Canvas> ();
			gs.enabled = false;
		}


        foreach (GameObject wr in GameObject.FindGameObjectsWithTag("rotationEditor"))
        {

            Canvas gs = wr.GetComponent<Canvas>();
            gs.enabled = false;
        }


        timeStartInterval = Time.time;
    
		// CanList and srList are read at the same index, so an entry's canvas and sprite belong
		// together. Every jewel except this one loses its collider, script and canvas, so only
		// this one reacts during the drag.
		for (int i = 0; i < displayJewel.CanList.Length; i++) {
			if (displayJewel.CanList [i] != null) {
				if (displayJewel.srList [i] != null) {
					SpriteRenderer defSR = this.gameObject.GetComponent<SpriteRenderer> ();
					if (defSR.Equals (displayJewel.srList [i]) != true) {
						SpriteRenderer nSr = displayJewel.srList [i];
						BoxCollider2D nEdBox = nSr.GetComponent<BoxCollider2D> ();
						nEdBox.enabled = false;
						nSr.GetComponent<revolve> ().enabled = false;
						displayJewel.CanList [i].enabled = false;
			
					}
				}

			}
		}

		// Only a jewel with a visible canvas starts a drag, so hidden jewels stay in place.
		Canvas myCan = GetComponentInParent<Canvas> ();
		if (myCan.enabled) {
			moveFlag = true;
		}



	}

	public void OnMouseUp(){

        timeStopInterval = Time.time;

        moveFlag = false;


        // Restores the other jewels' colliders and scripts; their canvases, hidden on press, are
        // not re-enabled here.
        for (int i = 0; i < displayJewel.CanList.Length; i++)
        {
            if (displayJewel.CanList[i] != null)
            {

                if (displayJewel.srList[i] != null)
                {
                    SpriteRenderer defSR = this.gameObject.GetComponent<SpriteRenderer>();
                    if (defSR.Equals(displayJewel.srList[i]) != true)
                    {
                        SpriteRenderer nSr = displayJewel.srList[i];
                        BoxCollider2D nEdBox = nSr.GetComponent<BoxCollider2D>();
                        nEdBox.enabled = true;
                        nSr.GetComponent<revolve>().enabled = true;
                    }
                }

            }
        }

        // Tap test: pressed at 10.00 and released at 10.10 gives 0.10, under 0.15, so the matching
        // canvas flips between shown and hidden.
        if ((timeStopInterval - timeStartInterval) < 0.15f)
        {
            for (int i = 0; i < displayJewel.CanList.Length; i++)
            {
                if (displayJewel.CanList[i] != null)
                {
                    Canvas cs = displayJewel.CanList[i];
                    if (cs.enabled)
                    {
                        // GetComponentInChildren returns the first sprite renderer found, so the
                        // canvas matches only when that renderer sits on this object.
                        SpriteRenderer sinRend = displayJewel.CanList[i].GetComponentInChildren<SpriteRenderer>();
                        if (sinRend.gameObject.Equals(this.gameObject))
                        {
                            displayJewel.CanList[i].enabled = false;
                        }
                    }
                    else
                    {
                        SpriteRenderer sinRend = displayJewel.CanList[i].GetComponentInChildren<SpriteRenderer>();
                        if (sinRend.gameObject.Equals(this.gameObject))
                        {
                            displayJewel.CanList[i].enabled = true;
                        }
                    }

                }
            }
        }

    }

	/// <summary>
	/// On a 3D collision, switches off the other object's 2D circle collider and its revolve
	/// script.
	/// </summary>
	void OnCollisionEnter(Collision collision){

        collision.gameObject.GetComponent<CircleCollider2D> ().enabled = false;
		collision.gameObject.GetComponent<revolve> ().enabled = false;
	}
}
