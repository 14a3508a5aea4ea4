// Stand-in for the phone and Unity's parts that face it: Screen, Camera, Input, Application, and
// the plain components Canvas, BoxCollider2D, CircleCollider2D, Collision, TextAsset and
// WaitForEndOfFrame. The example sets the pointer and holds the keys.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    //a phone held upright
    public static class Screen
    {
        public static int width
        {
            get { return 480; }
        }

        public static int height
        {
            get { return 800; }
        }
    }

    //orthographic, size 5
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = 5f;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                at.y + (position.y / Screen.height * 2f - 1f) * halfHeight, at.z + position.z);
        }
    }

    public static class Input
    {
        //in pixels; the example sets it
        public static Vector3 mousePosition;
        //the keys the example holds
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }
    }

    public static class Application
    {
        static string dataPath;

        public static event Action quitting;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        //the folder device under the current directory, made on first use; a test may set another
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Directory.GetCurrentDirectory(), "device");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            if (quitting != null)
            {
                quitting();
            }
        }

        //no store app here
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class BoxCollider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size;
    }

    public class CircleCollider2D : Behaviour
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class TextAsset : Object
    {
    }

    public class WaitForEndOfFrame
    {
    }
}
