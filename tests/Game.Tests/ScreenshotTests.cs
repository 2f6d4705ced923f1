// J44: Screenshot.TakeScreenshot numbers its files and scales the screen size.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenshotTests
{
    [Fact]
    public void TakeScreenshotTwiceWritesNumberedFilesAtTwiceTheScreenSize()
    {
        PlayerLoopStandIn.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "shots-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string oldDir = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            Screenshot.m_ScreenShotCount = 0;
            Screenshot shot = new GameObject("Screenshot").AddComponent<Screenshot>();

            shot.TakeScreenshot("shot", 2);
            Assert.True(File.Exists(Path.Combine(dir, "shot0.png")));
            Assert.False(File.Exists(Path.Combine(dir, "shot1.png")));

            shot.TakeScreenshot("shot", 2);
            Assert.True(File.Exists(Path.Combine(dir, "shot1.png")));

            byte[] png = File.ReadAllBytes(Path.Combine(dir, "shot1.png"));
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, SubArray(png, 0, 8));
            Assert.Equal(Screen.width * 2, ReadBigEndian(png, 16));
            Assert.Equal(Screen.height * 2, ReadBigEndian(png, 20));
        }
        finally
        {
            Directory.SetCurrentDirectory(oldDir);
            Directory.Delete(dir, true);
        }
    }

    static byte[] SubArray(byte[] data, int start, int count)
    {
        byte[] result = new byte[count];
        Array.Copy(data, start, result, 0, count);
        return result;
    }

    static int ReadBigEndian(byte[] data, int at)
    {
        return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
    }
}
