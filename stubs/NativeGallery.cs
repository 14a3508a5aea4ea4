// Stand-in for the NativeGallery plug-in: the phone's gallery is the folder
// Application.persistentDataPath, an album a folder in it.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    //{0} in the file name becomes the first number from 1 that names no file there yet
    public static void SaveImageToGallery(Texture2D image, string album, string filenameFormatted)
    {
        string folder = Path.Combine(Application.persistentDataPath, album);
        Directory.CreateDirectory(folder);
        int number = 1;
        while (File.Exists(Path.Combine(folder, string.Format(filenameFormatted, number))))
        {
            number++;
        }
        string path = Path.Combine(folder, string.Format(filenameFormatted, number));
        File.WriteAllBytes(path, image.EncodeToPNG());
        Console.WriteLine("saved " + path);
    }
}
