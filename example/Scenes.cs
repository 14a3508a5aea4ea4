// The app's three scenes and its four assets, wired to the scripts' public fields as the editor
// would: each scene has "Main Camera", and each script sits on an object named after it.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The asset fields are built once in Register and shared by every later build of LoadImage.
    /// </summary>
    static Button item;
    static Canvas jewelEditor;
    static Canvas scaleEditor;
    static Canvas rotationEditor;

    //the assets are made here, before any scene, so they are in none
    public static void Register()
    {
        // The Item button with its Image is made before any scene exists, so it is in none and
        // serves as the prefab that Jewels hands to each displayJewel.
        item = Add<Button>("Item", null);
        item.gameObject.AddComponent<Image>();
        jewelEditor = Add<Canvas>("JewelEditor", null);
        foreach (string name in new string[] { "flip", "close", "rotate", "move" })
        {
            // Each of the four buttons is tagged with its own name.
            Add<Button>(name, jewelEditor.gameObject, name);
        }
        Add<Zoom>("zoom", jewelEditor.gameObject);
        Add<turnAround>("turnaround", jewelEditor.gameObject);
        // Each slider is tagged with its axis: x and y for scale, and x, y and z for rotation.
        scaleEditor = Sliders("ScaleEditor", "scalerEditor", "x", "y");
        rotationEditor = Sliders("RotationEditor", "rotationEditor", "x", "y", "z");
        // Engine calls a builder each time its scene loads, so every load makes fresh objects that
        // are wired to the same assets.
        Engine.AddScene("Main", Main);
        Engine.AddScene("CameraView", CameraView);
        Engine.AddScene("LoadImage", LoadImage);
    }

    static void Main()
    {
        // The camera is tagged MainCamera, so Camera.main finds it by that tag.
        MainCamera();
        openCamera menu = Add<openCamera>("openCamera", null);
        menu.plane = Add<MeshRenderer>("Background", null).gameObject;
        GameObject buttons = Add<Canvas>("Menu", null).gameObject;
        menu.cameraButton = Add<Button>("camera", buttons);
        menu.galleryButton = Add<Button>("gallery", buttons);
        menu.rateButton = Add<Button>("rate", buttons);
        // A lone Success canvas tagged "test", with no children and referenced by no field.
        Add<Canvas>("Success", null, "test");
    }

    static void CameraView()
    {
        MainCamera();
        saveCameraPic camera = Add<saveCameraPic>("saveCameraPic", null);
        camera.cube = Add<MeshRenderer>("Preview", null).gameObject;
        camera.butCanvas = Add<Canvas>("CameraButtons", null, "camerasetter").gameObject;
        camera.snapButton = Add<Button>("snap", camera.butCanvas);
        camera.turnBut = Add<Button>("turn", camera.butCanvas);
        camera.switchBut = Add<Button>("switch", camera.butCanvas);
    }

    static void LoadImage()
    {
        MainCamera();
        loadImage photo = Add<loadImage>("loadImage", null);
        photo.planer = Add<MeshRenderer>("Photo", null).gameObject;
        photo.bCanvas = Add<Canvas>("Options", null, "optionCanvas");
        photo.neckLace = Add<Button>("necklace", photo.bCanvas.gameObject);
        photo.earRing = Add<Button>("earring", photo.bCanvas.gameObject);
        photo.tatto = Add<Button>("tattoo", photo.bCanvas.gameObject);
        // The save button sits under its own Save canvas, tagged "savepic", and is not wired to
        // any loadImage field.
        Add<Button>("save", Add<Canvas>("Save", null).gameObject, "savepic");
        photo.itemCanvas = Jewels("Tattoos", "tatto");
        photo.itemCanvasNK = Jewels("Necklaces", "nklace");
        photo.itemCanvasEarR = Jewels("Earrings", "earR");
    }

    static void MainCamera()
    {
        // Placed at z -10, with its position set after it has no parent.
        Add<Camera>("Main Camera", null, "MainCamera").transform.position = new Vector3(0f, 0f, -10f);
    }

    static Canvas Sliders(string name, string tag, params string[] axes)
    {
        Canvas canvas = Add<Canvas>(name, null, tag);
        foreach (string axis in axes)
        {
            Add<Slider>(axis, canvas.gameObject, axis);
        }
        return canvas;
    }

    static Canvas Jewels(string name, string jewelType)
    {
        Canvas canvas = Add<Canvas>(name, null);
        // Every jewel canvas gets the shared prefab and the same three editor canvases; only
        // jewelType differs.
        displayJewel jewels = canvas.gameObject.AddComponent<displayJewel>();
        jewels.jewelType = jewelType;
        jewels.prefab = item;
        jewels.jewelEditorCanvas = jewelEditor;
        jewels.scaleEditor = scaleEditor;
        jewels.angularEditor = rotationEditor;
        return canvas;
    }

    //a new object holding a T, under parent where one is given
    static T Add<T>(string name, GameObject parent, string tag = "Untagged") where T : Component, new()
    {
        GameObject g = new GameObject(name);
        // When no tag is given, "Untagged" matches GameObject's own default.
        g.tag = tag;
        if (parent != null)
        {
            // The world position is kept, and since a new object sits at the origin, its local
            // position becomes minus the parent's position.
            g.transform.SetParent(parent.transform);
        }
        return g.AddComponent<T>();
    }
}
