/*
 * Fades a required Blur image effect in or out over time. StartBlur and EndBlur switch a
 * three-state machine, and Update advances m_Timer to scale blurSize linearly until the target or
 * zero is reached. At that point the state returns to IDLE, and a finished blur-out also disables
 * the effect.
 */
using UnityEngine;

// Controls blurring of camera
[RequireComponent(typeof (Blur))]
public class cCameraBlurControl : MonoBehaviour {
	private eState m_State;
	private Blur m_BlurComponent = null;

	private float m_Timer = 0;

	public bool m_DisabledOnStartup = true;
	public float m_BlurSizeTarget = 3;
	public float m_TimeToReachFullBlur = 2;
	public float m_TimeToRemoveBlur = 0.75f;

	private enum eState {
		IDLE,
		BLUR_IN,
		BLUR_OUT
	}

	private void Awake() {

		if (m_BlurComponent == null) {
			m_BlurComponent = GetComponent<Blur>();
		}

		if (m_BlurComponent != null && m_DisabledOnStartup) {
			m_BlurComponent.enabled = false;
		}
	}

	private void Update() {
		if (m_State == eState.IDLE)
			return;
		
		if (m_State == eState.BLUR_IN) {
			m_Timer += Time.deltaTime;
			if (m_Timer >= m_TimeToReachFullBlur) {
				m_BlurComponent.blurSize = m_BlurSizeTarget;
				m_State = eState.IDLE;
			} else {
				// Example: target 3, full time 2, timer 1 gives a blurSize of 1.5.
				m_BlurComponent.blurSize = m_BlurSizeTarget * (m_Timer / m_TimeToReachFullBlur);
			}
		} else if (m_State == eState.BLUR_OUT) {
			m_Timer += Time.deltaTime;
			if (m_Timer >= m_TimeToRemoveBlur) {
				m_BlurComponent.blurSize = 0f;
				m_BlurComponent.enabled = false;
				m_State = eState.IDLE;
			} else {
				// Always fades down from m_BlurSizeTarget. Example: target 3, removal time 0.75,
				// timer 0.375 gives 1.5.
				m_BlurComponent.blurSize = m_BlurSizeTarget - m_BlurSizeTarget * (m_Timer / m_TimeToRemoveBlur);
			}
		}
	}

	public void StartBlur(bool instant = false) {

		// A repeat call during a fade-in is ignored, so the fade does not restart from zero.
		if (m_State != eState.BLUR_IN && m_BlurComponent != null) {

			if (instant) {
				m_State = eState.IDLE;
				m_BlurComponent.enabled = true;
				m_BlurComponent.blurSize = m_BlurSizeTarget;
			} else {
				m_State = eState.BLUR_IN;
				m_Timer = 0;
				m_BlurComponent.enabled = true;
				m_BlurComponent.blurSize = 0;
			}
		}
	}

	public void EndBlur(bool instant = false) {

		if (m_State != eState.BLUR_OUT && m_BlurComponent != null) {
			if (instant) {
				m_BlurComponent.blurSize = 0;
				m_BlurComponent.enabled = false;
			} else {
				m_State = eState.BLUR_OUT;
				m_Timer = 0;
			}
		}
	}
}
