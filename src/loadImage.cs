using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

using UnityEngine.SceneManagement;

using LukeWaffel.AndroidGallery;

public class loadImage : MonoBehaviour {

    public static string imgPath=string.Empty;

    private static int counter;

	public GameObject planer;

	public Button neckLace;
	public Button earRing;
	public Button tatto;


	public Canvas bCanvas;
	public Canvas itemCanvas;

    public Canvas itemCanvasNK;
    public Canvas itemCanvasEarR;

    public static Canvas bCanvas1;

	public static Canvas itemCanvas1;
    public static Canvas itemCanvasNK1;
    public static Canvas itemCanvasEarR1;

	public float scalerMagnitude;
	public float scalerHMagnitude;

	public string _SavePath;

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

        _SavePath = Application.persistentDataPath;

		bCanvas1 = bCanvas;


		itemCanvas1 = itemCanvas;
        itemCanvasEarR1 = itemCanvasEarR;
        itemCanvasNK1 = itemCanvasNK;

        itemCanvasEarR.gameObject.SetActive(false);
        itemCanvasNK.gameObject.SetActive(false);
        itemCanvas.gameObject.SetActive(false);

        Vector3 screenWbegin;
		screenWbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));

		scalerMagnitude = screenWbegin.x*-1;

		float s = 2*scalerMagnitude;


		Vector3 screenHbegin;
		screenHbegin=Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
		scalerHMagnitude=screenHbegin.y*-1;

		float h=2*scalerHMagnitude;


		
        planer.transform.localScale = new Vector3(s,h, 1);



        if (imgPath.Equals(string.Empty)==true)
        {
            Singleton<AndroidGallery>.Instance.OpenGallery(imageLoad);
        }
        else
        {
            
            imageLoad();
        }
       
        bCanvas.transform.position = new Vector3(0,-(((h-2)/2)-0.0003923707F),-2);
      

		neckLace.onClick.AddListener(addNecklace);
		earRing.onClick.AddListener(addEarring);
		tatto.onClick.AddListener(addTatto);

		Button saveP=GameObject.FindGameObjectWithTag ("savepic").GetComponent<Button> ();


            Canvas b = saveP.GetComponentInParent<Canvas>();
            b.transform.localPosition = new Vector3(-(scalerMagnitude - 1), scalerHMagnitude - 1, -1);
		saveP.onClick.AddListener (savePicture);

	}

	void savePicture(){

        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }

       

        Canvas bCanvasTemp = GameObject.FindGameObjectWithTag ("savepic").GetComponentInParent<Canvas> ();

		bCanvasTemp.enabled = false;

	
		itemCanvas.enabled = false;
        itemCanvasNK.enabled = false;
        itemCanvasEarR.enabled = false;

		Canvas optCanvas = GameObject.FindGameObjectWithTag ("optionCanvas").GetComponent<Canvas>();



		optCanvas.enabled = false;


		clearCanvasDestroy ("jeweltatto");

		clearCanvasDestroy ("jewelnklace");

		clearCanvasDestroy ("jewelearR");

			foreach(GameObject gs in GameObject.FindGameObjectsWithTag("scalerEditor")){
				Canvas g_cv = gs.GetComponent<Canvas> ();
				g_cv.enabled = false;
			}

		   

        foreach (GameObject gs in GameObject.FindGameObjectsWithTag("rotationEditor"))
        {

            Canvas g_cv = gs.GetComponent<Canvas>();
            g_cv.enabled = false;
        }

        counter = 1;
	}

	IEnumerator savePicToFile()
	{

        // Wait until rendering and UI layout happen
        yield return new WaitForEndOfFrame();

        Texture2D snap = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        snap.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        snap.Apply();

        NativeGallery.SaveImageToGallery(snap, "addjewellery", "My img {0}.png");

        openCamera.savedFlag = 1;
        StopAllCoroutines();
        counter = 0;
        SceneManager.LoadScene("Main");
    }


	private void addNecklace(){
        itemCanvasEarR.gameObject.SetActive(false);
        itemCanvas.gameObject.SetActive(false);
        itemCanvasNK.gameObject.SetActive(true);
		clearCanvas ("jeweltatto");
		clearCanvas ("jewelnklace");
		clearCanvas ("jewelearR");

		clearCanvas ("x");
		clearCanvas ("y");
		clearCanvas ("z");
	}

	private void addEarring(){
        itemCanvasNK.gameObject.SetActive(false);
        itemCanvas.gameObject.SetActive(false);
        itemCanvasEarR.gameObject.SetActive(true);
     
        clearCanvas ("jeweltatto");
		clearCanvas ("jewelnklace");
		clearCanvas ("jewelearR");

		clearCanvas ("x");
		clearCanvas ("y");
		clearCanvas ("z");
	}

	private void addTatto(){

        itemCanvasEarR.gameObject.SetActive(false);
        itemCanvasNK.gameObject.SetActive(false);

        itemCanvas.gameObject.SetActive(true);

		clearCanvas ("jeweltatto");
		clearCanvas ("jewelnklace");
		clearCanvas ("jewelearR");

		clearCanvas ("x");
		clearCanvas ("y");
		clearCanvas ("z");

	}

	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {

            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
            }



            SceneManager.LoadScene("Main");
        }

        if (counter == 1)
        {
            StartCoroutine("savePicToFile");
        }
	}

	public void clearCanvas(string tagged){
		foreach (GameObject wr in GameObject.FindGameObjectsWithTag (tagged)) {
            if (wr.transform.parent != null)
            {
                Canvas gsc = wr.GetComponentInParent<Canvas>();
                gsc.enabled = false;
            }
		}
	}

	public void clearCanvasDestroy(string tagged){
		foreach (GameObject wr in GameObject.FindGameObjectsWithTag (tagged)) {
            if (wr.transform.parent != null)
            {
                Canvas gsc = wr.GetComponentInParent<Canvas>();
                gsc.enabled = false;
                wr.transform.parent = null;

                wr.GetComponent<BoxCollider2D>().enabled = false;
            }
		}
	}

    void imageLoad() {

        Texture2D reTex2d;

        if (imgPath.Equals(string.Empty))
        {


            reTex2d = Singleton<AndroidGallery>.Instance.GetTexture();





        }
        else
        {

            reTex2d = new Texture2D(saveCameraPic.width, saveCameraPic.height);
            reTex2d.LoadImage(saveCameraPic.imageByte);

            imgPath = string.Empty;

        }


        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
            }



            SceneManager.LoadScene("Main");
        }


        int width = reTex2d.width;
        int height = reTex2d.height;


        planer.GetComponent<MeshRenderer>().material.mainTexture = reTex2d;
    }
}
