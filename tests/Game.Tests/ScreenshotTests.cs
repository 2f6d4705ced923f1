// Screenshot.TakeScreenshot (a caller's API) numbers its files and scales the screen size.
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenshotTests
{
    [Fact]
    public void TakeScreenshotTwiceWritesNumberedFilesAtTwiceTheScreenSize()
    {
        string dir = GameStart.FreshWorld();
        string oldDir = Directory.GetCurrentDirectory();
        // Relative file names are written to and read from the fresh world folder. The finally
        // block restores the old directory even when an assertion fails.
        Directory.SetCurrentDirectory(dir);
        try
        {
            // The counter is static, so it is reset here to make the first file shot0.png.
            Screenshot.m_ScreenShotCount = 0;
            Screenshot shot = new GameObject("Screenshot").AddComponent<Screenshot>();

            shot.TakeScreenshot("shot", 2);
            Assert.True(File.Exists("shot0.png"));
            Assert.False(File.Exists("shot1.png"));
            shot.TakeScreenshot("shot", 2);

            byte[] png = File.ReadAllBytes("shot1.png");
            // A factor of 2 must double both dimensions, which are read from the second file's PNG
            // header.
            Assert.Equal(Screen.width * 2, ReadBigEndian(png, 16));
            Assert.Equal(Screen.height * 2, ReadBigEndian(png, 20));
        }
        finally
        {
            Directory.SetCurrentDirectory(oldDir);
        }
    }

    /// <summary>A PNG's header: width at byte 16, height at 20.</summary>
    static int ReadBigEndian(byte[] data, int at)
    {
        // Reads four bytes, most significant first: the bytes 00 00 05 00 give 1280.
        return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
    }
}
