// Stand-in for the LukeWaffel AndroidGallery plug-in, the phone's picture picker: the picture the
// user picks is a file the example's "pick FILE" names.
using System;
using System.IO;
using UnityEngine;

namespace LukeWaffel.AndroidGallery
{
    //one made on first use
    public class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }

    public class AndroidGallery
    {
        Action picked;
        Texture2D texture;

        public void OpenGallery(Action callback)
        {
            Console.WriteLine("gallery open: pick a picture");
            picked = callback;
        }

        //the user picks the picture in that file
        public void Pick(string path)
        {
            texture = new Texture2D(0, 0);
            texture.LoadImage(File.ReadAllBytes(path));
            if (picked != null)
            {
                picked();
            }
        }

        public Texture2D GetTexture()
        {
            return texture;
        }
    }
}
