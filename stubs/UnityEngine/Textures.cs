// Stand-in for Unity's pictures: Texture, Texture2D, Sprite, Material, the renderers, Resources and
// the phone's cameras (WebCamTexture). PNG and JPEG go through StbImageSharp and
// StbImageWriteSharp. No renderer is rebuilt: nothing is drawn, so ReadPixels reads nothing.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;
using ReadComponents = StbImageSharp.ColorComponents;
using WriteComponents = StbImageWriteSharp.ColorComponents;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        //row 0 at the bottom, as in Unity
        internal Color[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        //PNG or JPEG; the texture takes the picture's size
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ReadComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = ToByte(c.r);
                    data[i + 1] = ToByte(c.g);
                    data[i + 2] = ToByte(c.b);
                    data[i + 3] = ToByte(c.a);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, WriteComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(Mathf.Clamp(value, 0f, 1f) * 255f);
        }

        //needs width x height colours; with fewer it changes nothing
        public void SetPixels(Color[] colors)
        {
            if (colors.Length >= pixels.Length)
            {
                Array.Copy(colors, pixels, pixels.Length);
            }
        }

        //nothing is drawn here, so the texture keeps its pixels
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        //nothing to upload
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material instance;

        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material();
                }
                return instance;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
        public bool flipX;
    }

    public static class Resources
    {
        //Resources/PATH.png beside the program, as a Texture2D named after the file; null where there is none
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
            {
                return null;
            }
            Texture2D texture = new Texture2D(0, 0);
            texture.LoadImage(File.ReadAllBytes(file));
            texture.name = Path.GetFileName(path);
            return texture;
        }
    }

    public struct WebCamDevice
    {
        public string name;
    }

    //a camera sees the picture file that the example was given for it
    public class WebCamTexture : Texture
    {
        //the camera pictures, in order; the example fills it
        public static readonly List<string> pictures = new List<string>();
        public string deviceName;

        public WebCamTexture()
        {
            width = Screen.width;
            height = Screen.height;
        }

        public static WebCamDevice[] devices
        {
            get { return pictures.ConvertAll(p => new WebCamDevice { name = p }).ToArray(); }
        }

        //the picture is read when a frame is taken, so there is nothing to start or stop
        public void Play()
        {
        }

        public void Stop()
        {
        }

        //the picture scaled (nearest pixel) to the screen's size
        public Color[] GetPixels()
        {
            Texture2D picture = new Texture2D(0, 0);
            picture.LoadImage(File.ReadAllBytes(deviceName));
            Color[] colors = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    colors[y * width + x] = picture.pixels[y * picture.height / height * picture.width + x * picture.width / width];
                }
            }
            return colors;
        }
    }
}
