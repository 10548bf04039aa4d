// Stand-in for the Google Play expansion-file (OBB) downloader: files live under persistentDataPath.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

    public static string GetExpansionFilePath()
    {
        string dir = Path.Combine(Application.persistentDataPath, "obb");
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string GetMainOBBPath(string expansionPath)
    {
        string file = MainObb(expansionPath);
        return File.Exists(file) ? file : null;
    }

    // Stands in for the device's download of the main expansion file.
    public static void FetchOBB()
    {
        File.WriteAllText(MainObb(GetExpansionFilePath()), "");
    }

    static string MainObb(string dir) { return Path.Combine(dir, "main.1.game.obb"); }
}
