using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

public class displayJewel : MonoBehaviour
{
    //Customized Jewellery Items for diffrerent Merchandise
    public Button prefab, move, flip, rotate, close;
    public string jewelType;
    public GameObject jewelSelected;
    public Canvas jewelEditorCanvas;
    public Canvas scaleEditor;
    public Canvas angularEditor;
    /// <summary>
    /// CanList and srList are filled together, so the same index always pairs an editor canvas with
    /// its jewel's renderer. A placement takes the first free slot (empty, or one whose editor was
    /// destroyed); with none free, both grow by one.
    /// </summary>
    public static Canvas[] CanList = new Canvas[20];
    public static SpriteRenderer[] srList = new SpriteRenderer[20];
    /// <summary>
    /// These statics are shared by every displayJewel, so all categories draw from the same 20
    /// slots.
    /// </summary>
    public static int srListCounter = 0;
    private Button[] imageHolder;
    private string[] fileNameSetter;
    private Canvas scaleEditorCanvas;
    private Canvas rotationEditorCanvas;
    public static int CanListCounter = 0;
    public static Canvas jewelEditorCanvasReuse;
    public Canvas jewelEditor;
    //array in which the tatto images name are stored
    private string[] tattoName =
    {
        "T1",  "T2",
        "T3",  "T4",
        "T5",  "T6",
        "T7",  "T8",
        "T9",  "T10",
        "T11",  "T12",
        "T13",  "T14",
        "T15",  "T16",
        "T17",  "T18",
        "T19",  "T20"
      };
    //necklace image names
    private string[] nkName =
    {
        "nk1",  "nk2",
        "nk3",  "nk4",
        "nk5",  "nk6",
        "nk7",  "nk8",
        "nk9",  "nk10",
        "nk11",  "nk12",
        "nk13",  "nk14",
        "nk15",  "nk16",
        "nk17",  "nk18",
        "nk19",  "nk20",
        "nk21", "nk22",
        "nk23", "nk24",
        "nk25", "nk26",
        "nk27", "nk28",
        "nk29"
      };
    //earRing image names
    private string[] earR =
    {
      "Er1", "Er2",
      "Er3", "Er4",
      "Er5", "Er6",
      "Er7", "Er8",
      "Er9", "Er10",
      "Er11", "Er12",
      "Er13", "Er14",
      "Er15", "Er16"
    };

    //the smart editors are created once, placed relative to the screen corner and hidden until needed
    private void Start()
    {
        openCamera.savedFlag = 0;
        // Mirroring the screen's bottom-left world point through the origin gives the top-right
        // corner when the camera is centred on the origin, e.g. bottom-left (-5, -3) gives x = 5
        // and y = 3.
        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
        float x = -bottomLeft.x;
        float y = -bottomLeft.y;
        // This is static, so the last displayJewel to start decides which canvas other scripts
        // see.
        jewelEditorCanvasReuse = jewelEditorCanvas;
        scaleEditorCanvas = Instantiate(scaleEditor);
        // Both smart editors sit one unit in from that corner, e.g. at (4, 2, -1). There is one
        // pair per displayJewel, shared by every editor it places.
        scaleEditorCanvas.transform.localPosition = new Vector3(x - 1f, y - 1f, -1f);
        scaleEditorCanvas.enabled = false;
        rotationEditorCanvas = Instantiate(angularEditor);
        rotationEditorCanvas.transform.localPosition = new Vector3(x - 1f, y - 1f, -1f);
        rotationEditorCanvas.enabled = false;
        Populate();
    }

    private void Update()
    {
       
    }


    //called to fill the grid with the jewellery images
    private void Populate()
    {
        //depends on the merchandise type then the proper image array is used to fill the grid
        if (jewelType == "tatto")
        {
            // Any jewelType other than "tatto" or "nklace" gets the earring list. jewelType is
            // also the Resources folder name.
            fileNameSetter = tattoName;
        }
        else if (jewelType == "nklace")
        {
            fileNameSetter = nkName;
        }
        else
        {
            fileNameSetter = earR;
        }
   
        imageHolder = new Button[(fileNameSetter.Length)];
        for (int i = 0; i < fileNameSetter.Length; i++)
        {
            imageHolder[i] = Instantiate(prefab, this.transform);
            string resourcePath = "jewels/" + jewelType + "/" + fileNameSetter[i];
            // A name with no texture under Resources makes texture null, and reading texture.width
            // then throws.
            Texture2D texture = Resources.Load(resourcePath, typeof(Texture2D)) as Texture2D;
            // At 100 pixels per unit, a 300-pixel-wide texture is 3 units wide in the grid.
            Sprite converted = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
            imageHolder[i].image.sprite = converted;
            // getImage reloads the texture by this sprite name, so it must stay equal to the file
            // name.
            imageHolder[i].image.sprite.name = fileNameSetter[i];
            converted = null;
            imageHolder[i].onClick.AddListener(getImage);
        }

    }
 
    //used to instantiate a jewel smart editor once a jewellery image is selected
    private void getImage()
    {
        loadImage.itemCanvas1.gameObject.SetActive(false);
        loadImage.itemCanvasEarR1.gameObject.SetActive(false);
        loadImage.itemCanvasNK1.gameObject.SetActive(false);

        // The clicked button is taken from the EventSystem selection, so this only works when
        // called from a button click.
        Button currentBtn = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        jewelSelected = new GameObject("jewellery");
        var sprendr = jewelSelected.AddComponent<SpriteRenderer>();
        Texture2D texture = Resources.Load("jewels/" + jewelType + "/" + currentBtn.GetComponent<Image>().sprite.name, typeof(Texture2D)) as Texture2D;
        // At 150 pixels per unit, the same 300-pixel texture is 2 units wide when placed.
        Sprite converted = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 150.0f);
        sprendr.sprite = converted;
        sprendr.sortingOrder = 2;
        jewelEditor = Instantiate(jewelEditorCanvas);
        Button[] buttonsEditor = jewelEditor.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttonsEditor.Length; i++)
        {
            if(buttonsEditor[i].tag == "flip")
            {
              buttonsEditor[i].onClick.AddListener(flipping);
                buttonsEditor[i].gameObject.layer = 4;
            }
            if(buttonsEditor[i].tag == "close")
            {
                buttonsEditor[i].onClick.AddListener(closing);
            }

            if(buttonsEditor[i].tag == "rotate")
            {
                buttonsEditor[i].onClick.AddListener(rotating);
            }

            if(buttonsEditor[i].tag == "move")
            {
                buttonsEditor[i].onClick.AddListener(scaling);
            }
        }

        // Take the first free slot: a closed one, or one whose editor left with its scene.
        CanListCounter = srListCounter = System.Array.FindIndex(CanList, c => c == null);
        if (CanListCounter < 0)
        {
            CanListCounter = srListCounter = CanList.Length;
            System.Array.Resize(ref CanList, CanList.Length + 1);
            System.Array.Resize(ref srList, srList.Length + 1);
        }
        if (jewelType == "tatto")
        {
            
            /* Assign the editor canvas tag to an appropriate value
             * This factor is important because every editor is assigned different tag for specific reason..
             * Every Script that uses a different tag is based on what specific operation it performed
             */
            jewelEditor.gameObject.tag = "tattoCanvas";
            //give it an initial starting position, size and scaling factor
            jewelEditor.transform.localPosition = new Vector3(0.5f, -2f, 0f);
            jewelSelected.transform.localScale = new Vector3(3f, 3f, 3f);
            jewelSelected.transform.SetParent(jewelEditor.transform);
            jewelSelected.transform.localPosition = new Vector3(0.5f, 0.5f, -2f);
            /* tag the jewellery so it can be identified in the tattoCanvas */
            jewelSelected.gameObject.tag = "jeweltatto";
            //attach revolve.cs to the gameObject
            jewelSelected.AddComponent<revolve>();
            //attach a box collider that will act as the bounding box. its size is custom made for the gameObject
            BoxCollider2D coll = jewelSelected.AddComponent<BoxCollider2D>();
            // coll.transform is the jewel's own transform, so this replaces the scale set above
            // with the editor canvas's local scale.
            coll.transform.localScale = jewelEditor.transform.localScale;
            coll.isTrigger = true;
            // Necklaces skip this and keep the size the collider took from the sprite when added.
            coll.size = new Vector2(.5f, .6f);

            /*
             * Keep a list of the created editor and jewel sprite !!!
             * Each created jewel editor and jewel sprite renderer is stored in a static array.
             */
             CanList[CanListCounter++] = jewelEditor;
             srList[srListCounter++] = jewelSelected.GetComponent<SpriteRenderer>();
        }
        else if (jewelType == "nklace")
        {
            jewelEditor.gameObject.tag = "nkCanvas";
            jewelEditor.transform.localPosition = new Vector3(0.5f, 1f, 0f);
            jewelSelected.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            jewelSelected.transform.SetParent(jewelEditor.transform);
            jewelSelected.transform.localPosition = new Vector3(0.5f, 0.5f, -2f);
            jewelSelected.gameObject.tag = "jewelnklace";
            jewelSelected.AddComponent<revolve>();
            BoxCollider2D coll = jewelSelected.AddComponent<BoxCollider2D>();
            coll.transform.localScale = jewelEditor.transform.localScale;
            coll.isTrigger = true;

            /*
             * Keep a list of the created editor and jewel sprite !!!
             */
            CanList[CanListCounter++] = jewelEditor;
            srList[srListCounter++] = jewelSelected.GetComponent<SpriteRenderer>();
        }
        else
        {

            jewelEditor.gameObject.tag = "earRCanvas";
            jewelEditor.transform.localPosition = new Vector3(0.5f, 2f, 0f);
            jewelSelected.transform.localScale = new Vector3(3f, 3f, 3f);
            jewelSelected.transform.SetParent(jewelEditor.transform);
            jewelSelected.transform.localPosition = new Vector3(0.5f, 1f, -2f);
            jewelSelected.gameObject.tag = "jewelearR";
            jewelSelected.AddComponent<revolve>();
            BoxCollider2D coll = jewelSelected.AddComponent<BoxCollider2D>();
            coll.transform.localScale = jewelEditor.transform.localScale;
            coll.isTrigger = true;
            coll.size = new Vector2(.5f, .6f);

            /*
             * Keep a list of the created editor and jewel sprite !!!
             */
            CanList[CanListCounter++] = jewelEditor;
            srList[srListCounter++] = jewelSelected.GetComponent<SpriteRenderer>();
        }
    }

    //deletes all the editors and smart editors associated with it.
    private void closing()
    {
        Button btn = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        // The nearest parent Canvas is the instantiated editor that owns this close button.
        Canvas editorCanvas = btn.GetComponentInParent<Canvas>();
        for (int i = 0; i < CanList.Length; i++)
        {
            if(CanList[i] == editorCanvas)
            {
                // Both arrays are cleared at the same index because they were filled in step.
                CanList[i] = null;
                srList[i] = null;
            }
        }
        // Destroy takes effect at the end of the frame, so the editor is still present until then.
        Destroy(editorCanvas.gameObject);
        scaleEditorCanvas.enabled = false;
        rotationEditorCanvas.enabled = false;
    }

    //used to scale the jewellery
    private void scaling()
    {
        rotationEditorCanvas.enabled = false;
        // The sliders change the jewel of the editor whose button was pressed.
        jewelEditor = EventSystem.current.currentSelectedGameObject.GetComponentInParent<Canvas>();
        jewelSelected = jewelEditor.GetComponentInChildren<SpriteRenderer>().gameObject;
        if (jewelSelected != null && jewelEditor != null){
            if (!scaleEditorCanvas.enabled)
            {
                scaleEditorCanvas.enabled = true;
                Slider[] sliders = scaleEditorCanvas.GetComponentsInChildren<Slider>();
                for (int i = 0; i < sliders.Length; i++)
                {
                    // A listener is added on every opening, so after n openings each slider change
                    // calls valueChangeCheck n times. It sets an absolute scale, so the result is
                    // the same.
                    sliders[i].onValueChanged.AddListener(delegate { valueChangeCheck(); });
                }
            }
            else
            {
                scaleEditorCanvas.enabled = false;
            }
        }
    }

    //used to change value based on the slider values
    public void valueChangeCheck()
    {
        // jewelSelected is the jewel whose editor opened the sliders.
        Vector3 scaleChange = jewelSelected.transform.localScale;
        string sliderTag = EventSystem.current.currentSelectedGameObject.tag;
        Slider sl = EventSystem.current.currentSelectedGameObject.GetComponent<Slider>();
        // For example, a slider value of 12 sets that axis scale to 2.
        float val = sl.value / 6.0f;
        if (sliderTag == "x")
        {
            scaleChange.x = val;
        }
        if (sliderTag == "y")
        {
            scaleChange.y = val;
        }
        jewelSelected.transform.localScale = scaleChange;
    }

    //value to used to do rotation
    public void valueCheck()
    {
        Vector3 vect = jewelSelected.transform.localEulerAngles;
        string sliderTag = EventSystem.current.currentSelectedGameObject.tag;
        Slider sl = EventSystem.current.currentSelectedGameObject.GetComponent<Slider>();
        // For example, a slider value of 16 sets that axis to 2 degrees; the other axes stay.
        float val = (sl.value) / 8.0f;

        if (sliderTag == "x")
        {
            vect.x = val;
        }

        if (sliderTag == "y")
        {
            vect.y = val;
        }

        if (sliderTag == "z")
        {
            vect.z = val;
        }

        jewelSelected.transform.localEulerAngles = vect;
    }

    //used to rotate the jewellery
    private void rotating()
    {
        scaleEditorCanvas.enabled = false;
        jewelEditor = EventSystem.current.currentSelectedGameObject.GetComponentInParent<Canvas>();
        jewelSelected = jewelEditor.GetComponentInChildren<SpriteRenderer>().gameObject;
        if (jewelSelected != null && jewelEditor != null)
        {
            if (!rotationEditorCanvas.enabled)
            {
                rotationEditorCanvas.enabled = true;
                Slider[] sliders = rotationEditorCanvas.GetComponentsInChildren<Slider>();
                for (int i = 0; i < sliders.Length; i++)
                {
                    // The last opening's listener goes first, so each change turns the jewel once.
                    sliders[i].onValueChanged.RemoveAllListeners();
                    sliders[i].onValueChanged.AddListener(delegate { valueCheck(); });
                }
            }
            else
            {
                rotationEditorCanvas.enabled = false;
            }
        }
    }

    //used to flip the jewellery horizontally
    private void flipping()
    {
        rotationEditorCanvas.enabled = false;
        scaleEditorCanvas.enabled = false;
        Button btn = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        Canvas editorCanvas = btn.GetComponentInParent<Canvas>();
        SpriteRenderer[] sprRend = editorCanvas.GetComponentsInChildren<SpriteRenderer>();
        // The first SpriteRenderer under the editor canvas is taken as the jewel.
        sprRend[0].flipX = !sprRend[0].flipX;
    }

    public void OnGUI()
    {
    }


}
