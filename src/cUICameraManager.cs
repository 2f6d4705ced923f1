/*
 * Holds the three UI cameras in a single instance that persists across scenes, hands them out
 * through GetInstance, and lets callers set the 3D UI camera's screen rectangle.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))] 
public class cUICameraManager : MonoBehaviour
{
    public Camera m_UICamera;
	public Camera m_3DUICamera;
    public Camera m_PopupCamera;

    static cUICameraManager m_Instance = null;
    void Awake()
    {
        // The first instance persists across scene loads, and any duplicate destroys its
        // GameObject immediately.
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public static cUICameraManager GetInstance()
    {
        return m_Instance;
    }

    public Camera GetCamera()
    {
        return m_UICamera;
    }

    public Camera Get3DUICamera()
    {
        return m_3DUICamera;
    }

    public Camera GetPopupCamera()
    {
        return m_PopupCamera;
    }

    /// <summary>
    /// The rect is in pixels. Nothing changes unless both the UI camera and the 3D UI camera are
    /// assigned.
    /// </summary>
    public void Setup3DCamera(Rect rect)
    {
        if (m_UICamera != null && m_3DUICamera != null)
        {
            m_3DUICamera.pixelRect = rect;
        }
    }
}
