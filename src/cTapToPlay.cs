using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Starts a game on a tap inside the tap area that misses every registered button, while the
/// character is still idle and no ad, overlay or popup is up.
/// </summary>
public class cTapToPlay : MonoBehaviour {
	public RectTransform m_TapArea;					// Area that can be tapped
	public GameObject m_TopBarGameObject;			// Gameobject with buttons that are also tapable
	
	private Camera m_UICamera;						// the HUD camera
	
	public UnityEvent m_TapToPlayAction;			// event that is called on successful tap

	List<RectTransform> m_Buttons = new List<RectTransform>();	// list with all buttons to check if tapped

	void Start () {
		if (m_TapArea == null) {
			m_TapArea = GetComponent<RectTransform>();
		}
		
		if (m_UICamera == null) {
			m_UICamera = cUIManager.GetInstance().m_UICamera;
		}
		
		// Includes inactive buttons so ones that appear later still block the tap.
		if (m_Buttons.Count == 0) {
			Button[] buttons =  GetComponentsInChildren<Button>(true);			// add all buttons in children
			if (buttons != null) {
				for (var i = 0; i < buttons.Length; i ++) {
					RectTransform rect = buttons[i].GetComponent<RectTransform>();
					if (rect != null) {
						m_Buttons.Add(rect);
					}
				}	
			}
			if (m_TopBarGameObject != null) {																		// add all buttons in topbar
				Button[] topBarButtons =  m_TopBarGameObject.transform.GetComponentsInChildren<Button>(true);
				if (topBarButtons != null) {
					for (var i = 0; i < topBarButtons.Length; i ++) {
						RectTransform rect = topBarButtons[i].GetComponent<RectTransform>();
						if (rect != null) {
							m_Buttons.Add(rect);
						}
					}	
				}
			}
		}
	}
	
	void Update () {
		if (cGameManager.GetInstance().IsRunnerMode()) {															// do nothing in runnermode
			return;
		}else{
			// Only touch is read here; the mouse handler is never called.
			ProcessTouchInput();																					// check for touch input, not in runnermode
		}
	}
	
	void ProcessMouseInput(){
		if (Input.GetMouseButtonDown(0)) {																			// process the input if mouse was clicked
			ProcessInput(Input.mousePosition);
		}
	}
	
	private void ProcessTouchInput(){
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {														// process the input if touch began
				ProcessInput(Input.GetTouch(0).position);
			}
		}
	}
	void ProcessInput(Vector2 inputPos) {
		if (m_TapArea == null || m_UICamera == null || m_Buttons == null ||	cUIManager.GetInstance() == null) {			// don't process the input if required objects not found
			return;
		}
		
		if (!cGameManager.GetInstance().GetCharacterController().IsCharacterIdleOnStart()) {							// don't process the input if game already started
			return;
		}
		
		if (AdFrameworkManager.GetInstance().IsActive()) {																// dont process the input if ads window is open
			return;
		}

		if (cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY) != null) {	// don't process the input if a popup is visible
            return;
        }

        if (cPopupManager.GetInstance().AreAnyPopupsActive() || cPopupManager.GetInstance().AreAnyPopupsInQueue()) {
            return;
        }

        // The hit tests use the mouse position rather than inputPos; this is what decides the tap,
        // not the touch position passed in.
        if (RectTransformUtility.RectangleContainsScreenPoint(m_TapArea, Input.mousePosition, m_UICamera)) {			// if tapped in taparea
			bool bButtonPressed = false;
			foreach (RectTransform rect in m_Buttons) {																	// check if one of the buttons was tapped, do noting in this case
				if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.mousePosition, m_UICamera)) {
					bButtonPressed = true;
					break;
				}
			}
			if (bButtonPressed == false) {																				// if no button was touched start the game
				// No start while page transitions are pending, so the tap is dropped rather than
				// queued.
				if (cUIManager.GetInstance().IsWaitingForPages() == false) {
					cEasyMenu.GetInstance().ButtonPlayPressed();
				}
			}
		}
	}
}
