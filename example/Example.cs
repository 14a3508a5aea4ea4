// The engine's part: registers the three scenes, loads Main, runs frames, and turns typed commands
// into the user's touches. dotnet run --project example -- [--camera PICTURE]...
using System;
using System.Collections.Generic;
using System.Globalization;
using LukeWaffel.AndroidGallery;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// The objects listed by the last "show", in depth-first order. Find turns a typed number N
    /// into shown[N-1], so numbers refer to that listing until the next show, and Start empties it.
    /// </summary>
    static List<GameObject> shown = new List<GameObject>();
    /// <summary>
    /// The object pressed by "press" and waiting for "release"; null when nothing is pressed or the
    /// press was refused.
    /// </summary>
    static GameObject held;
    /// <summary>
    /// Set when the app quits. It ends both the input loop in Main and the frame loop in Frames.
    /// </summary>
    static bool quit;

    static Example()
    {
        // Hooked once for the whole process; Start sets quit back to false, so a later Start can
        // run again.
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        List<string> cameras = new List<string>();
        // The bound i + 1 < args.Length means a "--camera" needs a following value; a trailing one
        // is skipped. ++i consumes the value so it is not read again as a flag. For example,
        // "--camera a.png --camera b.png" gives [a.png, b.png].
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--camera")
            {
                cameras.Add(args[++i]);
            }
        }
        Start(cameras.ToArray());
        string line;
        // The loop ends on quit, at end of input (ReadLine gives null), or on a line that trims to
        // "quit". Because quit is tested first, no further line is read once the app has quit.
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    //one camera a picture; loads Main and runs a frame
    public static void Start(params string[] cameras)
    {
        // Reset clears scenes and objects before Register runs. Register makes its assets while no
        // scene is loaded, so they belong to none. LoadScene only marks Main as pending, and the
        // RunFrame that follows builds it and runs Start and Update.
        Engine.Reset();
        quit = false;
        shown.Clear();
        held = null;
        // The given pictures replace any left from an earlier Start.
        WebCamTexture.pictures.Clear();
        WebCamTexture.pictures.AddRange(cameras);
        Scenes.Register();
        SceneManager.LoadScene("Main");
        Engine.RunFrame();
    }

    //one command, then 10 frames (0.2 s)
    public static void Command(string line)
    {
        line = line.Trim();
        // verb is the first word and obj is the rest, trimmed, which may hold spaces. For example,
        // "slide x 0.5" gives verb "slide" and obj "x 0.5". An empty line gives verb "", which
        // falls to the help text.
        string verb = line.Split(' ')[0];
        string obj = line.Substring(verb.Length).Trim();
        try
        {
            switch (verb)
            {
                case "show":
                    Show();
                    break;
                case "tap":
                    GameObject tapped = Find(obj);
                    // Down refuses a missing or untouchable object, and then no Up follows.
                    if (Down(tapped))
                    {
                        // Only an object handled by OnMouseDown gets one frame between its down
                        // and its up. Buttons are clicked in Down, and pointer handlers get their
                        // up at once.
                        if (tapped.GetComponent<Button>() == null && tapped.GetComponent<IPointerDownHandler>() == null)
                        {
                            Frames(1);
                        }
                        Up(tapped);
                    }
                    break;
                case "press":
                    held = Find(obj);
                    // A refused press leaves nothing held, so a later "release" does nothing.
                    if (!Down(held))
                    {
                        held = null;
                    }
                    break;
                case "move":
                    string[] xy = obj.Split(' ');
                    // The position is in pixels. A missing Y makes xy[1] throw, and the catch
                    // below logs it.
                    Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]));
                    break;
                case "release":
                    if (held != null)
                    {
                        Up(held);
                    }
                    held = null;
                    break;
                case "slide":
                    // The last space splits the name from the value, so a name may contain spaces.
                    // For example, "slide x 0.75" gives name "x" and value 0.75. With no space,
                    // cut is -1 and Substring throws, which is logged.
                    int cut = obj.LastIndexOf(' ');
                    GameObject slider = Find(obj.Substring(0, cut));
                    if (slider != null)
                    {
                        // The slider is selected before its value changes, as a touch would do.
                        EventSystem.current.SetSelectedGameObject(slider);
                        slider.GetComponent<Slider>().value = Number(obj.Substring(cut + 1));
                    }
                    break;
                case "back":
                    // Escape is held for exactly one frame, so GetKey(Escape) is true only during
                    // that frame.
                    Input.heldKeys.Add(KeyCode.Escape);
                    Frames(1);
                    Input.heldKeys.Remove(KeyCode.Escape);
                    break;
                case "pick":
                    // Loads the file into the gallery's texture and calls the callback that
                    // OpenGallery last stored, if any.
                    Singleton<AndroidGallery>.Instance.Pick(obj);
                    break;
                default:
                    Console.WriteLine("commands: show, tap OBJ, press OBJ, move X Y, release, slide OBJ VALUE, back, pick FILE, quit");
                    // Returning here skips the ten frames, so an unknown verb costs no time.
                    return;
            }
        }
        catch (Exception e)
        {
            // A failed command, such as a bad number or a missing component, is logged and the
            // frames still run.
            Debug.LogException(e);
        }
        // At 0.02 s a frame, ten frames advance Time.time by 0.2 s.
        Frames(10);
    }

    static void Frames(int count)
    {
        // Stops early if a frame made the app quit.
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.RunFrame();
        }
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same on any machine.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    //the loaded scene's active objects, depth first
    static List<GameObject> Active()
    {
        List<GameObject> all = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            // A root that is inactive yields nothing, and inactive children are skipped, so only
            // active objects are listed.
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                all.Add(t.gameObject);
            }
        }
        return all;
    }

    static string SpriteName(GameObject g)
    {
        Image image = g.GetComponent<Image>();
        SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
        // When an object has both, the Image sprite wins over the SpriteRenderer's.
        Sprite sprite = image != null ? image.sprite : sr != null ? sr.sprite : null;
        return sprite != null ? sprite.name : null;
    }

    //a number from the last show, else the first active object with that name or sprite
    public static GameObject Find(string obj)
    {
        int number;
        // A number is tried first, so a name that is an in-range number picks from the last
        // listing. An out-of-range number is searched for as a name.
        if (int.TryParse(obj, out number) && number >= 1 && number <= shown.Count)
        {
            return shown[number - 1];
        }
        foreach (GameObject g in Active())
        {
            // The first match in depth-first order wins, with name and sprite tested on each
            // object in turn.
            if (g.name == obj || SpriteName(g) == obj)
            {
                return g;
            }
        }
        Console.WriteLine("no " + obj);
        // Callers cope with null: Down refuses it, and slide checks for it.
        return null;
    }

    static void Show()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        shown = Active();
        for (int i = 0; i < shown.Count; i++)
        {
            GameObject g = shown[i];
            Transform t = g.transform;
            string indent = "";
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                // Two spaces for each ancestor.
                indent += "  ";
            }
            string line = (i + 1) + " " + indent + g.name + " tag " + g.tag;
            Canvas canvas = g.GetComponent<Canvas>();
            if (canvas != null)
            {
                line += " canvas " + (canvas.enabled ? "on" : "off");
            }
            // "0.##" drops trailing zeros, so 90 prints "90" and 12.345 prints "12.35".
            line += " pos " + t.position + " scale " + t.localScale + " z " + t.eulerAngles.z.ToString("0.##", CultureInfo.InvariantCulture);
            string sprite = SpriteName(g);
            if (sprite != null)
            {
                line += " sprite " + sprite;
            }
            SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                line += " flipX " + sr.flipX;
            }
            MeshRenderer mr = g.GetComponent<MeshRenderer>();
            // The size is printed only when the material has a texture.
            if (mr != null && mr.material.mainTexture != null)
            {
                line += " texture " + mr.material.mainTexture.width + "x" + mr.material.mainTexture.height;
            }
            Console.WriteLine(line);
        }
    }

    //a Button or pointer handler under a disabled Canvas, or an object whose BoxCollider2D is off, can't be touched
    static bool Touchable(GameObject g)
    {
        BoxCollider2D box = g.GetComponent<BoxCollider2D>();
        bool hidden = false;
        // Only Buttons and pointer handlers are hidden by a disabled Canvas, found on the object
        // itself or any ancestor. OnMouseDown objects are refused only by a disabled
        // BoxCollider2D.
        if (g.GetComponent<Button>() != null || g.GetComponent<IPointerDownHandler>() != null)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                hidden = hidden || canvas != null && !canvas.enabled;
            }
        }
        // An object with no BoxCollider2D counts as touchable.
        if (hidden || box != null && !box.enabled)
        {
            Console.WriteLine("can't touch " + g.name);
            return false;
        }
        return true;
    }

    //selects the object; a Button is clicked, else its pointer handlers are pressed, else it gets OnMouseDown
    static bool Down(GameObject g)
    {
        if (g == null || !Touchable(g))
        {
            return false;
        }
        // Selection comes before the click, so handlers that ask the EventSystem see this object
        // as selected.
        EventSystem.current.SetSelectedGameObject(g);
        Button button = g.GetComponent<Button>();
        IPointerDownHandler handler = g.GetComponent<IPointerDownHandler>();
        // Exactly one reaction is chosen: a Button wins over a pointer handler, which wins over
        // OnMouseDown.
        if (button != null)
        {
            button.onClick.Invoke();
        }
        else if (handler != null)
        {
            handler.OnPointerDown(new PointerEventData(EventSystem.current));
        }
        else
        {
            g.SendMessage("OnMouseDown");
        }
        return true;
    }

    static void Up(GameObject g)
    {
        IPointerUpHandler handler = g.GetComponent<IPointerUpHandler>();
        if (g.GetComponent<Button>() != null)
        {
            // A Button was already clicked in Down and gets no up.
            return;
        }
        if (handler != null)
        {
            handler.OnPointerUp(new PointerEventData(EventSystem.current));
        }
        else
        {
            // Any other object, including one with only an IPointerDownHandler, is sent OnMouseUp.
            g.SendMessage("OnMouseUp");
        }
    }
}
