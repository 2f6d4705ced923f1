/*
 * Each frame, while the runner is alive in runner mode, this code sets the camera's local
 * position. It takes a sideways lane position, interpolated between the source and target that the
 * lane switch calls set, and adds a fixed offset on top. During an air-drop start the larger
 * air-drop offset is used. Once the game manager flags the air drop's end, the offset eases back
 * to the normal one, and then FinishAirDrop is called. Start registers the component with the game
 * manager, and ResetGame puts every stored position back to zero.
 */
using UnityEngine;

public class cCameraFollow : MonoBehaviour
{
	private cGameManager						m_GameManager;

	private cCharacterController	m_CharacterController		= null;

	public Vector3 m_PositionOffset								= new Vector3( 0.0f, 3.7f, -4.0f );
	public Vector3 m_PositionOffsetForAirDrop					= new Vector3( 0.0f, 5.5f, 0.0f );

	private Vector3 m_SourcePosition							= Vector3.zero;
	private Vector3 m_TargetPosition							= Vector3.zero;
	private Vector3 m_NewPosition								= Vector3.zero;
	public float m_fCameraLaneOffset							= 0.3f;

	public float m_fAirDropEndTimer;

	void Start()
	{
		m_GameManager = cGameManager.GetInstance();
		m_GameManager.m_CameraFollow = this;
		m_fAirDropEndTimer = 0.0f;
	}

	void Update()
	{
		if( m_GameManager.IsRunnerAliveAndRunnerMode() )
		{
			// The lane position is only recomputed while the controller's switch timer differs
			// from the full switch time for its current mode, either jetpack auto-movement or
			// normal running.
			if( ( GetCharacterController().m_bAutoMovement && GetCharacterController().m_fLaneSwitchTimer != cTweakables.m_fJetpackLaneSwitchTime ) ||
				( !GetCharacterController().m_bAutoMovement && GetCharacterController().m_fLaneSwitchTimer != cTweakables.m_fLaneSwitchTime ) )
			{
				UpdatePosition();
			}

			if( m_GameManager.m_bStartInAirDrop )
			{
				if( m_GameManager.m_bEndAirDrop )
				{
					// The timer caps at 2 seconds. Vector3.Lerp clamps t to 1, so the offset
					// finishes blending after 1 second, and FinishAirDrop fires a second later,
					// once the cap of exactly 2.0 is reached.
					m_fAirDropEndTimer = Mathf.Min( 2.0f, m_fAirDropEndTimer + Time.deltaTime );
					transform.localPosition = m_NewPosition + Vector3.Lerp( m_PositionOffsetForAirDrop, m_PositionOffset, m_fAirDropEndTimer );

					if( m_fAirDropEndTimer == 2.0f )
					{
						m_GameManager.FinishAirDrop();
					}
				}
				else
				{
					transform.localPosition = m_NewPosition + m_PositionOffsetForAirDrop;
				}
			}
			else
			{
				transform.localPosition = m_NewPosition + m_PositionOffset;
			}
		}
	}

	float SmoothStep( float t )
	{
		return t*t*t*( t*(6.0f*t-15.0f) + 10.0f );
	}

	cCharacterController GetCharacterController()
	{
		if( m_CharacterController == null )
		{
			m_CharacterController = cGameManager.GetInstance().GetCharacterController();
		}

		return m_CharacterController;
	}

	public void UpdatePosition()
	{
		// Lerp clamps the controller's timer to 0..1. For example, 0.5 between x 0 and x 0.3 gives
		// x 0.15.
		m_NewPosition = Vector3.Lerp ( m_SourcePosition, m_TargetPosition, GetCharacterController().m_LastLaneSwitchTimer );
	}
	
	public void ResetGame()
	{
		m_fAirDropEndTimer = 0.0f;
		m_TargetPosition = Vector3.zero;
		m_SourcePosition = Vector3.zero;
		m_NewPosition = Vector3.zero;
		transform.localPosition = m_PositionOffset;
		UpdatePosition();
	}

	public void SwitchLaneLeft( cCharacterController.eLane targetLane )
	{
		// Starting both ends from the current interpolated spot avoids a jump when a switch begins
		// mid-way. A lane other than middle or left leaves the target equal to the source, so
		// nothing moves.
		m_TargetPosition = m_SourcePosition = m_NewPosition;
		if( targetLane == cCharacterController.eLane.LANE_MIDDLE )
		{
			m_TargetPosition.x = 0.0f;
		}
		else if( targetLane == cCharacterController.eLane.LANE_LEFT )
		{
			m_TargetPosition.x = m_fCameraLaneOffset;
		}
	}

	public void SwitchLaneRight( cCharacterController.eLane targetLane )
	{
		m_TargetPosition = m_SourcePosition = m_NewPosition;
		if( targetLane == cCharacterController.eLane.LANE_MIDDLE )
		{
			m_TargetPosition.x = 0.0f;
		}
		else if( targetLane == cCharacterController.eLane.LANE_RIGHT )
		{
			// Right lanes mirror the left offset, giving x -0.3 with the default of 0.3.
			m_TargetPosition.x = -m_fCameraLaneOffset;
		}
	}
}
