using System.IO;
using UnityEngine;

/// <summary>
/// Captures the screen to a file, then hands that file to the share sheet. Off a device there is no
/// screen to read nor share sheet: the capture writes a placeholder image file in
/// Application.persistentDataPath and the share sheet prints "[share] FILE".
/// </summary>
public static class ShareService
{
    private const string SCREENSHOT_FILE = "screenshot.png";

    private static string capturedFile;

    public static void CaptureScreenshot()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        capturedFile = Path.Combine(Application.persistentDataPath, SCREENSHOT_FILE);
        // The PNG signature alone: a blank placeholder in place of the screen's pixels.
        File.WriteAllBytes(capturedFile, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
    }

    public static void ShareScreenshot()
    {
        if (capturedFile == null)
            return;

        EngineHost.Print("share", capturedFile);
    }
}
