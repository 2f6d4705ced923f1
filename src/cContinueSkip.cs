/*
 * Turns a tap anywhere on the screen area, except on whichever continue button is showing, into a
 * skip request on the linked countdown timer. Start fills in the screen rect from this object and
 * the camera from the UI manager when they are not assigned. Each frame, a new first touch is
 * checked against those rects.
 */
using UnityEngine;
public class cContinueSkip : MonoBehaviour
{
    public RectTransform m_ScreenRectTransform;
    public RectTransform m_ContinueButtonRectTransform_OneButton;
    public RectTransform m_ContinueButtonRectTransform_TwoButton;
    public cCountdownTimer m_CountdownTimerComponent;
    private Camera m_UICamera;

    void Start()
    {
        if (m_ScreenRectTransform == null)
        {
            m_ScreenRectTransform = GetComponent<RectTransform>();
        }
        if (m_UICamera == null)
        {
            m_UICamera = cUIManager.GetInstance().m_UICamera;
        }
    }

    void Update()
    {
        // Setting this to Update touch input, as is more precise 
        ProcessTouchInput();
    }

    private void ProcessMouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ProcessInput(Input.mousePosition);
        }
    }

    private void ProcessTouchInput()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                ProcessInput(Input.GetTouch(0).position);
        }
    }

    /// <summary>
    /// The one-button layout wins when both buttons are active. If neither button is active, or any
    /// reference is missing, the tap is ignored.
    /// </summary>
    private void ProcessInput(Vector2 inputPos)
    {

        RectTransform rectTransform = null;
        if (m_ContinueButtonRectTransform_OneButton.gameObject.activeSelf)
        {
            rectTransform = m_ContinueButtonRectTransform_OneButton;
        }
        else if (m_ContinueButtonRectTransform_TwoButton.gameObject.activeSelf)
        {
            rectTransform = m_ContinueButtonRectTransform_TwoButton;
        }

        if (m_CountdownTimerComponent == null || m_ScreenRectTransform == null
            || rectTransform == null || m_UICamera == null)
        {
            return;
        }

        // A skip needs the point inside the screen rect yet outside the active button, so pressing
        // the button itself never skips.
        if (RectTransformUtility.RectangleContainsScreenPoint(m_ScreenRectTransform, Input.mousePosition, m_UICamera)
            && !RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition, m_UICamera))
        {
            m_CountdownTimerComponent.SkipPressed();
        }
    }
}
