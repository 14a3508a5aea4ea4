using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

using System;



public class saveCameraPic : MonoBehaviour {

	public string deviceName;

	public static WebCamTexture wct;
	public static Renderer rend;

    public static int width;
    public static int height;

	public static bool toggleLable=true;
	public float scaleFactor;
	public float scaleHFactor;

	public float scalerMagnitude;
	public float scalerHMagnitude;

	public Color[] wctColor;

	public WebCamDevice[] wcd;
	public GameObject cube;

	public Button snapButton;

	public Button turnBut;
	public Button switchBut;

	public GameObject butCanvas;

	public Transform cubeT;

	public static byte[] imageByte;

	public static  bool captureFlag;
	public int cameraCounter;

	public string _SavePath=string.Empty;

    private InterstitialAd interstitial;

    private void RequestInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = "ca-app-pub-3940256099942544/1033173712";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
					        string adUnitId = "ca-app-pub-3940256099942544/4411468910";
#else
					        string adUnitId = "unexpected_platform";
#endif

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        this.interstitial.OnAdClosed += this.HandleOnAdClosed;
        // Load an interstitial ad.
        this.interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        this.RequestInterstitial();
    }

    // Use this for initialization
    void Start () {

        // Initialize the Google Mobile Ads SDK.
#if UNITY_EDITOR
        string appId = "unused";
#elif UNITY_ANDROID
        string appId = "YOUR_ADMOB_APP_ID";
#elif UNITY_IPHONE
					        string appId = "ca-app-pub-3940256099942544~1458002511";
#else
					        string appId = "unexpected_platform";
#endif

        MobileAds.Initialize(appId);


        interstitial = null;

        this.RequestInterstitial();


        openCamera.savedFlag = 0;
		wcd = WebCamTexture.devices;


		_SavePath = Application.persistentDataPath;



		Vector3 screenWbegin;
		screenWbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));

		scalerMagnitude = screenWbegin.x*-1;

		scaleFactor = 2*scalerMagnitude;


		Vector3 screenHbegin;
		screenHbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		scalerHMagnitude=screenHbegin.y*-1;

		scaleHFactor=2*scalerHMagnitude;


		cube.transform.localScale=new Vector3 (scaleFactor, scaleHFactor, 0.69F);

		snapButton.gameObject.SetActive (true);


		butCanvas.transform.position = new Vector3 (0, -(scalerHMagnitude)+1,0.69f);

		butCanvas.transform.localScale = new Vector3 (0.35f,0.15f,butCanvas.transform.localScale.z);

		wct = new WebCamTexture ();
		wct.deviceName=wcd[cameraCounter].name;

		rend = cube.GetComponent<Renderer> ();

		rend.material.mainTexture=wct;
		wct.Play ();

		width = Screen.width;
		height = Screen.height;

		snapButton.onClick.AddListener(captureCamera);

		turnBut.onClick.AddListener (turnCamera);

		switchBut.onClick.AddListener (switchCamera);


	}

	void  turnCamera(){

		bool turnFlag = true;

		if (Math.Round(cube.transform.eulerAngles.z) == 0) {
			if (turnFlag) {
				cube.transform.localEulerAngles = new Vector3 (0, 0, 90);
				cube.transform.localScale=new Vector3 (scaleHFactor, scaleFactor, 0.69F);
				turnFlag = false;
			}
		}

		if (Math.Round(cube.transform.eulerAngles.z) == 90) {
			if (turnFlag) {
				cube.transform.localEulerAngles = new Vector3 (0, 0, 180);
				cube.transform.localScale=new Vector3 (scaleFactor, scaleHFactor, 0.69F);
				turnFlag = false;
			}
		}

		if (Math.Round(cube.transform.eulerAngles.z) == 180) {
			if (turnFlag) {
				cube.transform.localEulerAngles = new Vector3 (0, 0, 270);
				cube.transform.localScale=new Vector3 (scaleHFactor, scaleFactor, 0.69F);
				turnFlag = false;
			}
		}

		if (Math.Round(cube.transform.eulerAngles.z) == 270) {
			if (turnFlag) {
				cube.transform.localEulerAngles = new Vector3 (0, 0, 0);
				cube.transform.localScale=new Vector3 (scaleFactor, scaleHFactor, 0.69F);
				turnFlag = false;
			}
		}
	}

	void captureCamera(){

		Canvas camSetter = GameObject.FindGameObjectWithTag("camerasetter").GetComponent<Canvas> ();

		camSetter.enabled = false;

		captureFlag = true;
	}


	void switchCamera(){

		wct.Stop ();

				if (cameraCounter == 0) {
					if (wcd.Length == 1) {
						cameraCounter = 0;
					} else {
						cameraCounter = 1;
					}
				} else {
					cameraCounter = 0;
				}

				wct.deviceName = wcd [cameraCounter].name;

		rend = cube.GetComponent<Renderer> ();

		rend.material.mainTexture=wct;
		wct.Play ();

	}


	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {

            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
            }

            wct.Stop ();
            SceneManager.LoadScene("Main");
		}
        
        if (captureFlag == true) {
            StartCoroutine("TakeSnapshot");
        }

	}


	IEnumerator TakeSnapshot()
	{
		yield return new WaitForEndOfFrame();

		wctColor = wct.GetPixels ();


        string captureTime= DateTime.Now.ToString("MMddHHmmssffff");

        Texture2D snap = new Texture2D(width, height);
        snap.SetPixels(wctColor);
        Rect photoRect = new Rect(0, 0, width, height);
        snap.ReadPixels(photoRect, 0, 0);
        snap.Apply();
        imageByte = snap.EncodeToPNG();

        width = snap.width;
        height = snap.height;


        Destroy(snap);

		
		wct.Stop ();
		

		string thisPath = "/sdcard/addjewellery/"+captureTime+"a.jpg";

		loadImage.imgPath = thisPath;

		SceneManager.LoadScene ("LoadImage");

		StopAllCoroutines ();
        captureFlag = false;

    }
}
