// Stands in for the runner's animator controller (an art asset not in the repository): enters the states the scripts wait for from the parameters they set.
using UnityEngine;

/// <summary>
/// The engine's Animator stand-in keeps parameters but runs no state machine. This sits on the
/// runner prefab and moves its Animator between the states the game's scripts read back
/// ("_idle", "_run", "_jump", "_slide_loop", "Unload Runner", ...), with plain durations.
/// </summary>
public class RunnerAnimator : MonoBehaviour
{
    /// Seconds of the intro run, about the 3-2-1-GO countdown.
    public float m_fIntroRunTime = 2.8f;
    public float m_fJumpTime = 0.7f;

    public float m_fResurrectionTime = 1.5f;

    private Animator m_Animator;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Animator.Play("Initial Empty State", 0, 0.0f);
    }

    void LateUpdate()
    {
        if (m_Animator.speed == 0.0f)
        {
            // Paused: nothing moves on.
            return;
        }

        if (Trigger("TriggerChangeRunner") || Trigger("bInstantChangeRunner"))
        {
            Enter("_unload_start");
        }
        else if (In("_unload_start"))
        {
            // One frame later, so the new runner is asked for before the old one goes.
            Enter("Unload Runner");
        }
        else if (In("Initial Empty State") && (Trigger("TriggerGameStarted") || Trigger("TriggerGameStartedInstant")))
        {
            // Taken only from the empty start state; elsewhere (the tutorial starts straight in
            // "_run") the trigger stays set, as a trigger no transition uses does in Unity.
            Enter("_idle");
        }
        else if (Trigger("DeathHit") || Trigger("DeathStumble") || Trigger("DeathSlide") || Trigger("DeathFall") || Trigger("TriggerDeathWater"))
        {
            Enter("_death");
        }
        else if (In("_idle") && m_Animator.GetBool("bIntroRun"))
        {
            Enter("_intro_run");
        }
        else if (In("_intro_run"))
        {
            if (Seconds() >= m_fIntroRunTime)
            {
                Enter("_run");
            }
        }
        else if (In("_resurrection"))
        {
            if (Seconds() >= m_fResurrectionTime)
            {
                Enter("_run");
            }
        }
        else if (In("_run") || In("_run_with_gun") || In("_jump") || In("_slide_loop"))
        {
            Running();
        }
    }

    private void Running()
    {
        if (Trigger("TriggerJump"))
        {
            Enter("_jump");
        }
        else if (In("_jump"))
        {
            if (Seconds() >= m_fJumpTime)
            {
                Enter("_run");
            }
        }
        else if (m_Animator.GetBool("bSlide"))
        {
            if (!In("_slide_loop"))
            {
                Enter("_slide_loop");
            }
        }
        else if (m_Animator.GetBool("bShooting"))
        {
            if (!In("_run_with_gun"))
            {
                Enter("_run_with_gun");
            }
        }
        else if (!In("_run"))
        {
            Enter("_run");
        }
    }

    private bool In(string state)
    {
        return m_Animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    /// <summary>
    /// Time in the current state: the stand-in's states are one second long.
    /// </summary>
    private float Seconds()
    {
        return m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    private bool Trigger(string name)
    {
        if (m_Animator.GetBool(name))
        {
            m_Animator.ResetTrigger(name);
            return true;
        }
        return false;
    }

    private void Enter(string state)
    {
        m_Animator.Play(state, 0, 0.0f);
    }
}
