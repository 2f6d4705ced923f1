using UnityEngine;

/// <summary>
/// Pulls a pickup's parent towards the runner, speeding up each frame, and locks it to the runner
/// once close.
/// </summary>
public class cMagnet : MonoBehaviour 
{
    private  Vector3            m_Distance = Vector3.zero;
    private  float              m_Acceleration;
    private  bool               m_bSnap;
    private  cGameManager       m_GameManager;
    private  Transform          selfTransform;
    private  Transform          selfParent;

    void OnEnable()
    {
        // Reset on enable so a reused pickup starts slow and unsnapped.
        m_Acceleration = 0.0f;
        m_bSnap = false;
    }

    void Start ()
    {
        m_GameManager = cGameManager.GetInstance();
        selfTransform = transform;
        selfParent = transform.parent;
    }

    void Update () 
    {
        if (m_GameManager.IsGamePaused() || !m_GameManager.IsRunnerAlive())
        {
            // Not much point looking for the coins to collect if the runner is not moving or has crashed!
            return;
        }

        // Disable the magnet if we are in Airdrop mode
        if (cGameManager.GetInstance().m_bEndAirDrop)
        {
            // Turns itself off for good; only a new OnEnable will not restart it, as enabled stays
            // false.
            enabled = false;
            return;
        }

        // Target is half a unit above the player collider.
        m_Distance = m_GameManager.GetCharacterController().m_PlayerCollider.position + Vector3.up * 0.5f - selfTransform.position;

        // Keep a check on the distance to avoid the magnet going beyond the player in case of extreme speeds
        if (m_bSnap || (m_Distance.sqrMagnitude < 2.0f))
        {
            m_bSnap = true;
            selfParent.position = m_GameManager.GetCharacterController().m_PlayerCollider.position + (Vector3.up * 0.5f) + (m_GameManager.GetCharacterController().m_RunnerObject.transform.forward * 0.5f);
        }
        else
        {
            m_Acceleration += (Time.deltaTime * 0.5f);
            // Step per frame grows with runner speed relative to maximum plus accumulated
            // acceleration, scaled by timeScale, not deltaTime.
            selfParent.position += (m_Distance.normalized * ((m_GameManager.GetRunnerSpeed() / cTweakables.GetMaximumSpeed()) + m_Acceleration)) * Time.timeScale;
        }
    }
}
