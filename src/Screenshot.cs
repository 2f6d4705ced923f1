/*
 * Captures PNG screenshots named from a caller's prefix plus a static counter that every instance
 * shares, and increments the counter after each capture.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Screenshot : MonoBehaviour
{
    [NonSerialized]
    public static int m_ScreenShotCount;

    public virtual void TakeScreenshot(string filename, int scale)
    {
        // For example, "shot" with a count of 3 gives "shot3.png".
        Application.CaptureScreenshot(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, m_ScreenShotCount.ToString()), ".png"), scale);
        m_ScreenShotCount++;
    }
    
    public virtual void Main()
    {
    }
}
