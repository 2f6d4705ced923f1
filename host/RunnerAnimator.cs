// Stands in for the runner's animator controller (an art asset not in the repository): enters the states the scripts wait for from the parameters they set, and moves the body as the clips' root motion would (the pelvis rises in a jump, the body lowers in a slide).
using UnityEngine;

/// <summary>
/// The engine's Animator stand-in keeps parameters but runs no state machine. This sits on the
/// runner prefab and moves its Animator between the states the game's scripts read back
/// ("_idle", "_run", "_jump", "_slide_loop", "Unload Runner", ...), with plain durations.
/// As the clips would, it moves the runner's body: in "_jump" the pelvis rises on an arc (which
/// cRunnerCollisions follows with the capsule), in "_slide_loop" the pelvis drops and the capsule
/// is lowered (after cRunnerCollisions' Update has reset it, as an animated property is).
/// </summary>
public class RunnerAnimator : MonoBehaviour
{
    /// Seconds of the intro run, about the 3-2-1-GO countdown.
    public float m_fIntroRunTime = 2.8f;
    public float m_fJumpTime = 0.7f;

    public float m_fResurrectionTime = 1.5f;

    /// The pelvis' rest height, its rise at the top of a jump and its drop in a slide (metres).
    public const float PELVIS_HEIGHT = 1.0f;
    public float m_fJumpHeight = 1.5f;
    public float m_fSlideDrop = 0.5f;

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
        RootMotion();
    }

    /// <summary>
    /// The body as the current clip holds it: the pelvis' height, and in a slide a capsule half
    /// as tall (in the other states the capsule's own values, as cRunnerCollisions sets them).
    /// </summary>
    private void RootMotion()
    {
        cRunner runner = GetComponent<cRunner>();
        cRunnerCollisions body = runner.m_PlayerCollider ? runner.m_PlayerCollider.GetComponent<cRunnerCollisions>() : null;
        if (!body)
        {
            return;
        }
        float height = PELVIS_HEIGHT;
        if (In("_jump"))
        {
            height += m_fJumpHeight * Mathf.Sin(Mathf.PI * Mathf.Clamp01(Seconds() / m_fJumpTime));
        }
        bool sliding = In("_slide_loop");
        if (sliding)
        {
            height -= m_fSlideDrop;
        }
        body.m_Pelvis.localPosition = new Vector3(0.0f, height, 0.0f);
        body.m_Collider.center = new Vector3(0.0f, sliding ? 0.5f : 1.0f, 0.0f);
        if (sliding)
        {
            body.m_Collider.height = 1.0f;
        }
        else if (body.m_Collider.height < 1.5f)
        {
            body.m_Collider.height = 2.0f;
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
