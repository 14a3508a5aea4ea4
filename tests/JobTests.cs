// One test a job of the design, each through the example's scenes and typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor and Dispose wrap every test with a
/// fresh temporary save folder, console output captured into a buffer and the saved flag reset.
/// These are static state, which is why the assembly turns off parallel tests.
/// </summary>
public class JobTests : IDisposable
{
    static readonly Color red = new Color(1f, 0f, 0f, 1f);
    static readonly Color blue = new Color(0f, 0f, 1f, 1f);
    /// <summary>
    /// A unique name for each test, so one test's pictures and saves never meet another's.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "addjewellery-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public JobTests()
    {
        Directory.CreateDirectory(folder);
        // Saved pictures go under this folder, and the save test reads addjewellery/My img 1.png
        // from it.
        Application.persistentDataPath = folder;
        // Everything the example prints, such as the ad, store link and quit messages, is
        // collected here for the assertions.
        Console.SetOut(output);
        //a fresh start of the app: no save yet
        openCamera.savedFlag = 0;
    }

    public void Dispose()
    {
        // The real console comes back before the folder is removed, and the recursive delete also
        // takes the saved pictures.
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Commands run in order, each one a tap, pick, slide, press, move, release or back handled by
    /// Example.Command.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Example.Command(command);
        }
    }

    static GameObject Obj(string name)
    {
        return Example.Find(name);
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Fills width × height pixels by cycling through the colours, starting at the bottom row as
    /// Texture2D does. For 3 × 2 with red, blue and green, that is red, blue, green on the bottom
    /// row and again on the top. Encoding through EncodeToPNG makes the bytes comparable with a
    /// texture's own re-encoding.
    /// </summary>
    static byte[] Png(int width, int height, params Color[] colors)
    {
        Color[] pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = colors[i % colors.Length];
        }
        Texture2D texture = new Texture2D(width, height);
        texture.SetPixels(pixels);
        return texture.EncodeToPNG();
    }

    /// <summary>
    /// The returned full path serves both as a camera's device name and as the argument of a pick
    /// command.
    /// </summary>
    string Picture(string name, int width, int height, params Color[] colors)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path, Png(width, height, colors));
        return path;
    }

    /// <summary>
    /// The shown photo is the main texture of the Photo object's renderer material. The cast throws
    /// if that texture is not a Texture2D.
    /// </summary>
    static Texture2D Photo()
    {
        return (Texture2D)Obj("Photo").GetComponent<MeshRenderer>().material.mainTexture;
    }

    //a gallery photo with nk3 placed on it
    GameObject PlaceNecklace()
    {
        // Starts with no cameras, picks a 2 × 2 red gallery picture, opens the necklace grid and
        // taps nk3. The placed jewel is then found under the name jewellery.
        Example.Start();
        Run("tap gallery", "pick " + Picture("photo.png", 2, 2, red), "tap necklace", "tap nk3");
        return Obj("jewellery");
    }

    [Fact]
    public void MainMenuFitsTheBackgroundAndRoutesItsButtons()
    {
        Example.Start(Picture("a.png", 2, 2, red));
        Assert.Equal(new Vector3(6f, 10f, -10f), Obj("Background").transform.localScale);
        Assert.False(Obj("Success").GetComponent<Canvas>().enabled);
        Run("tap rate");
        Assert.Contains("open market://details?id=com.melvavo.addjewellery", output.ToString());
        Run("tap camera");
        Assert.Equal("CameraView", Scene());
        Run("back", "tap gallery");
        Assert.Equal("LoadImage", Scene());
        // The first back returns from LoadImage to Main and the second quits, so the quit line
        // ends the output.
        Run("back", "back");
        Assert.EndsWith("quit" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void CameraPreviewTurnsAndSwitchesCameras()
    {
        string a = Picture("a.png", 2, 2, red);
        string b = Picture("b.png", 2, 2, blue);
        Example.Start(a, b);
        Run("tap camera");
        Transform preview = Obj("Preview").transform;
        // Each turn adds 90 degrees and swaps the x and y of the preview's scale, while z stays
        // 0.69.
        Assert.Equal(new Vector3(6f, 10f, 0.69f), preview.localScale);
        Assert.Same(saveCameraPic.wct, preview.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.Equal(a, saveCameraPic.wct.deviceName);
        Run("tap turn");
        Assert.Equal(90f, preview.eulerAngles.z);
        Assert.Equal(new Vector3(10f, 6f, 0.69f), preview.localScale);
        // Four turns in all come back to an angle of 0 and the first scale.
        Run("tap turn", "tap turn", "tap turn");
        Assert.Equal(0f, preview.eulerAngles.z);
        Assert.Equal(new Vector3(6f, 10f, 0.69f), preview.localScale);
        // Switch steps through the pictures in the order given to Start and wraps from the last
        // back to the first.
        Run("tap switch");
        Assert.Equal(b, saveCameraPic.wct.deviceName);
        Run("tap switch");
        Assert.Equal(a, saveCameraPic.wct.deviceName);
        Run("back");
        Assert.Contains("interstitial ad shown", output.ToString());
        Assert.Equal("Main", Scene());
    }

    [Fact]
    public void SwitchWithOneCameraStaysOnIt()
    {
        string a = Picture("a.png", 2, 2, red);
        Example.Start(a);
        // With one camera, switch wraps onto the same picture, and nothing printed mentions an
        // exception.
        Run("tap camera", "tap switch");
        Assert.Equal(a, saveCameraPic.wct.deviceName);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void SnapOpensLoadImageWithTheFrame()
    {
        // After switch the camera shows the 3 × 1 blue picture. Scaled by nearest pixel to the 480
        // × 800 screen, every pixel is still blue, so the photo must equal a 480 × 800 blue PNG.
        Example.Start(Picture("a.png", 2, 2, red), Picture("b.png", 3, 1, blue));
        Run("tap camera", "tap switch");
        Canvas buttons = Obj("CameraButtons").GetComponent<Canvas>();
        Run("tap snap");
        Assert.False(buttons.enabled);
        Assert.Equal("LoadImage", Scene());
        Assert.Equal(Png(480, 800, blue), Photo().EncodeToPNG());
        Assert.DoesNotContain("gallery open", output.ToString());
    }

    [Fact]
    public void GalleryPhotoBecomesThePhoto()
    {
        Example.Start();
        // The half-transparent green has alpha 0.5 × 255 = 127.5, which Math.Round takes to 128
        // (to even). Reloaded, that is 128/255, which encodes to 128 again, so the photo's
        // re-encoding can match the file byte for byte.
        string picture = Picture("photo.png", 3, 2, red, blue, new Color(0f, 1f, 0f, 0.5f));
        Run("tap gallery");
        Assert.Contains("gallery open: pick a picture", output.ToString());
        Run("pick " + picture);
        Assert.Equal(File.ReadAllBytes(picture), Photo().EncodeToPNG());
        Run("back");
        Assert.Contains("interstitial ad shown", output.ToString());
        Assert.Equal("Main", Scene());
    }

    /// <summary>
    /// Sprite names of every Image under a grid canvas, in child order. An empty array stands for a
    /// grid the tests expect to be hidden.
    /// </summary>
    static string[] Sprites(Canvas grid)
    {
        return grid.GetComponentsInChildren<Image>().Select(i => i.sprite.name).ToArray();
    }

    /// <summary>
    /// For example, Names("Er", 16) gives Er1 to Er16.
    /// </summary>
    static string[] Names(string prefix, int count)
    {
        return Enumerable.Range(1, count).Select(i => prefix + i).ToArray();
    }

    [Fact]
    public void CategoriesShowTheirGridAndHideTheRest()
    {
        // Each category lists its items in order (16 earrings, 20 tattoos, 29 necklaces) and
        // empties the grid shown before it.
        Canvas editor = PlaceNecklace().GetComponentInParent<Canvas>();
        loadImage photo = Obj("loadImage").GetComponent<loadImage>();
        Run("tap earring");
        Assert.False(editor.enabled);
        Assert.Equal(Names("Er", 16), Sprites(photo.itemCanvasEarR));
        Assert.Empty(Sprites(photo.itemCanvasNK));
        Run("tap tattoo");
        Assert.Equal(Names("T", 20), Sprites(photo.itemCanvas));
        Assert.Empty(Sprites(photo.itemCanvasEarR));
        Run("tap necklace");
        Assert.Equal(Names("nk", 29), Sprites(photo.itemCanvasNK));
        Assert.Empty(Sprites(photo.itemCanvas));
    }

    [Fact]
    public void AnItemPutsItsJewelInANewEditorAndHidesTheGrids()
    {
        GameObject jewel = PlaceNecklace();
        Canvas editor = jewel.GetComponentInParent<Canvas>();
        // A placed necklace sits in a new canvas tagged nkCanvas, which is shown at once, and its
        // sprite's texture keeps the item's file name.
        Assert.Equal("nkCanvas", editor.tag);
        Assert.True(editor.enabled);
        Assert.Equal("nk3", jewel.GetComponent<SpriteRenderer>().sprite.texture.name);
        Assert.Empty(Sprites(Obj("loadImage").GetComponent<loadImage>().itemCanvasNK));
    }

    [Fact]
    public void PlacementsTakeFreedSlotsAcrossPhotos()
    {
        //21 at once, one past the lists' first size
        PlaceNecklace();
        for (int i = 1; i < 21; i++)
        {
            Run("tap necklace", "tap nk3");
        }
        // After save, a necklace on a new photo is placed once 21 were placed on the first one.
        // Tapping the new jewel twice hides and then shows its editor without any exception
        // printed.
        Run("tap save", "tap gallery", "pick " + Picture("photo.png", 2, 2, red), "tap necklace", "tap nk3");
        Canvas editor = Obj("jewellery").GetComponentInParent<Canvas>();
        Run("tap jewellery");
        Assert.False(editor.enabled);
        Run("tap jewellery");
        Assert.True(editor.enabled);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void EditorButtonsFlipScaleTurnAndClose()
    {
        GameObject jewel = PlaceNecklace();
        Canvas editor = jewel.GetComponentInParent<Canvas>();
        Canvas scaler = Obj("ScaleEditor(Clone)").GetComponent<Canvas>();
        Canvas rotator = Obj("RotationEditor(Clone)").GetComponent<Canvas>();
        //a second jewel; a tap on the first shows its editor and hides the second's
        Run("tap necklace", "tap nk5", "tap jewellery");
        // Index 1 is taken as the nk5 jewel, the second object with the necklace tag.
        Transform second = GameObject.FindGameObjectsWithTag("jewelnklace")[1].transform;
        Run("tap flip");
        Assert.True(jewel.GetComponent<SpriteRenderer>().flipX);
        // Move opens the scale editor, and a slide on x changes only the shown jewel's scale, here
        // to 2.
        Run("tap move", "slide x 12");
        Assert.True(scaler.enabled);
        Assert.Equal(2f, jewel.transform.localScale.x);
        // Opening the rotation editor closes the scale editor. The second jewel keeps scale 1 and
        // angle 0, since only the first jewel's editor is shown.
        Run("tap rotate", "slide z 24", "slide z 16");
        Assert.False(scaler.enabled);
        Assert.True(rotator.enabled);
        Assert.Equal(2f, jewel.transform.eulerAngles.z);
        Assert.Equal(new Vector3(1f, 1f, 1f), second.localScale);
        Assert.Equal(0f, second.eulerAngles.z);
        Run("tap rotate");
        Assert.False(rotator.enabled);
        // Close removes both the jewel and its editor canvas.
        Run("tap close");
        Assert.True(editor == null && jewel == null);
    }

    [Fact]
    public void ReopenedRotationEditorTurnsOnceAChange()
    {
        GameObject jewel = PlaceNecklace();
        // Opening, closing and reopening the rotation editor must not stack its handling, so one
        // slide of 16 turns the jewel 2 degrees, the same angle the editor test reaches.
        Run("tap rotate", "tap rotate", "tap rotate", "slide z 16");
        Assert.Equal(2f, jewel.transform.eulerAngles.z);
    }

    [Fact]
    public void AHeldJewelDragsItsEditorWhileTheOthersFreeze()
    {
        GameObject first = PlaceNecklace();
        Run("tap necklace", "tap nk5");
        GameObject second = GameObject.FindGameObjectsWithTag("jewelnklace")[1];
        Canvas editor = first.GetComponentInParent<Canvas>();
        Run("tap jewellery");
        Assert.True(editor.enabled);
        // While the first jewel is held and moved, the other jewel's collider and revolve are off,
        // so it neither catches the touch nor turns. Release turns the collider back on.
        Run("press jewellery", "move 240 600");
        Assert.False(second.GetComponent<BoxCollider2D>().enabled);
        Assert.False(second.GetComponent<revolve>().enabled);
        Run("release");
        // On the 480 × 800 screen, (240, 600) gives (0, 2.5). This agrees with 80 pixels a unit
        // measured from the centre: (240 − 240)/80 = 0 and (600 − 400)/80 = 2.5.
        Assert.Equal(new Vector3(0f, 2.5f, 0f), editor.transform.position);
        Assert.True(second.GetComponent<BoxCollider2D>().enabled);
        Assert.True(editor.enabled);
        Run("tap jewellery");
        Assert.False(editor.enabled);
    }

    [Fact]
    public void ZoomSizesTheEditorByThePointerWithinItsBounds()
    {
        Transform editor = PlaceNecklace().GetComponentInParent<Canvas>().transform;
        // The expected scale agrees with the pointer's offset from the screen centre at 80 pixels
        // a unit: (360 − 240)/80 = 1.5 and (600 − 400)/80 = 2.
        Run("press zoom", "move 360 600");
        Assert.Equal(new Vector3(1.5f, 2f, 0f), editor.localScale);
        // (100, 404) gives offsets of −1.75 and 0.05, and both come out as 0.1, the smallest scale
        // the test expects.
        Run("move 100 404");
        Assert.Equal(new Vector3(0.1f, 0.1f, 0f), editor.localScale);
        Run("release");
    }

    [Fact]
    public void TurnaroundTurnsTheEditorToThePointer()
    {
        Transform editor = PlaceNecklace().GetComponentInParent<Canvas>().transform;
        // The editor's z angle follows the pointer only while turnaround is held, so after release
        // a move to (10, 10) leaves it at 140.
        Run("press turnaround", "move 100 50");
        Assert.Equal(150f, editor.eulerAngles.z);
        Run("move 300 200", "release", "move 10 10");
        Assert.Equal(140f, editor.eulerAngles.z);
    }

    [Fact]
    public void SaveHidesTheControlsAndStoresTheScreen()
    {
        Canvas editor = PlaceNecklace().GetComponentInParent<Canvas>();
        Canvas options = Obj("Options").GetComponent<Canvas>();
        // Save shows an ad, hides the jewel editor and options, writes My img 1.png, returns to
        // Main and shows Success.
        Run("tap save");
        Assert.Contains("interstitial ad shown", output.ToString());
        Assert.False(editor.enabled || options.enabled);
        // The 1 × 1 texture is only something to load into. LoadImage resizes it, and the saved
        // picture must come back at the screen's 480 × 800.
        Texture2D saved = new Texture2D(1, 1);
        Assert.True(saved.LoadImage(File.ReadAllBytes(Path.Combine(folder, "addjewellery", "My img 1.png"))));
        Assert.Equal(new[] { 480, 800 }, new[] { saved.width, saved.height });
        Assert.Equal("Main", Scene());
        Assert.True(Obj("Success").GetComponent<Canvas>().enabled);
    }
}
