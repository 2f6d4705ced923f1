/*
 * Turns on the shared 3D UI camera while this component is enabled and off when it is disabled. On
 * enable it also sizes that camera's viewport from the canvas and a RectTransform. The
 * cUICameraManager singleton owns the camera, and all of this is skipped when that singleton is
 * absent.
 */
using UnityEngine;
using UnityEngine.UI;

// this class is used to set up a separate camera for 3D UI elements in such a way that they also work with RectTransforms

public class c3DUICameraSetup : MonoBehaviour
{
    public Canvas m_Canvas;
    public RectTransform m_RectTransform;

    public float m_AdjustWidth = -10.0f;

    void OnEnable()
    {
        if(cUICameraManager.GetInstance() != null)
        {
            if(cUICameraManager.GetInstance().Get3DUICamera() != null)
            {
                cUICameraManager.GetInstance().Get3DUICamera().enabled = true;
            }

            Rect pixelAdjustedRect = RectTransformUtility.PixelAdjustRect(m_RectTransform, m_Canvas);
            Rect canvasRect = m_Canvas.pixelRect;
            float scaleFactor = m_Canvas.scaleFactor;

            // With canvas width 1080, xMax 300, m_AdjustWidth -10 and scale 1, x = 540 - 305 =
            // 235, width = 290, y = 0, and the height is the full canvas height.
            Rect viewportRect = new Rect((canvasRect.width / 2.0f - (pixelAdjustedRect.xMax - m_AdjustWidth / 2.0f) * scaleFactor), 0, (pixelAdjustedRect.xMax + m_AdjustWidth) * scaleFactor, canvasRect.height);
            cUICameraManager.GetInstance().Setup3DCamera(viewportRect);
        }
    }

    void OnDisable()
    {
        if(cUICameraManager.GetInstance() != null)
        {
            if (cUICameraManager.GetInstance().Get3DUICamera() != null)
            {
                cUICameraManager.GetInstance().Get3DUICamera().enabled = false;
            }
        }
    }
}
