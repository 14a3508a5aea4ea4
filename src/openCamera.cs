/*
 * Main menu scene. Start stretches the background plane to the camera's visible world area and
 * wires three buttons. Two buttons load the camera scene and the gallery-image scene, and the
 * third opens the store page. Each frame polls the static savedFlag, which loadImage sets to 1
 * after saving a picture and which the image and camera scenes reset to 0. When the flag is 1, the
 * canvas tagged "test" is shown; otherwise it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LukeWaffel.AndroidGallery;

public class openCamera : MonoBehaviour {

	public GameObject plane;

	public WebCamTexture mCamera;

	public Button cameraButton;
	public Button galleryButton;
	public Button rateButton;

	public static int savedFlag=0;

	private Vector3 screenWbegin;
	private Vector3 screenWend;

	private Vector3 screenHbegin;
	private Vector3 screenHend;

	public TextAsset imageTA;


	private float scalerHMagnitude;

	// Use this for initialization
	void Start () {

		Vector3 screenWbegin;
		screenWbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		// Negated x of the bottom-left world corner, doubled for the plane width; a corner at
		// (-2.8, -5) gives a 5.6 by 10 plane.
		float scalerMagnitude=screenWbegin.x*-1;
		float s = 2*scalerMagnitude;
		
		Vector3 screenHbegin;
		screenHbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		scalerHMagnitude=screenHbegin.y*-1;

		float h=2*scalerHMagnitude;



		plane.transform.localScale = new Vector3(s,h,-10);

		cameraButton.onClick.AddListener(loadCamera);
		galleryButton.onClick.AddListener(loadGallery);
        rateButton.onClick.AddListener(rateUS);



    }

	// Update is called once per frame
	void Update () {

		// On Android the back button arrives as Escape, so pressing it quits the app.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}

		// Polled every frame, so the tagged canvas follows savedFlag with no event wiring, at the
		// cost of a tag search each frame.
		if (savedFlag == 1) {
			Canvas sucess = GameObject.FindGameObjectWithTag ("test").GetComponent<Canvas> ();
			sucess.enabled = true;
		} else {
			Canvas sucess = GameObject.FindGameObjectWithTag ("test").GetComponent<Canvas> ();
			sucess.enabled = false;
		}
	}


	void loadCamera(){
		SceneManager.LoadScene("CameraView");
	}

	void loadGallery(){
      
        SceneManager.LoadScene("LoadImage");
    }

    void rateUS()
    {
        // Hands a market URI to the OS to open the app's store page.
        Application.OpenURL("market://details?id=com.melvavo.addjewellery");
    }


}
