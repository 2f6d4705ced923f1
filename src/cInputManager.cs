/*
 * Turns keyboard, mouse and touch input into lane moves, jumps, slides and shots for the player's
 * cAnimationController and the shooting manager. Update picks one path per frame: nothing while
 * paused, tutorial handling while the tutorial locks input, nothing outside a live runner, and a
 * reset while jetpack or air drop is active. Touch and mouse share m_StartPosition and
 * m_EndPosition. A drag that reaches the minimal swipe length becomes a swipe, and a shorter one
 * becomes a tap that tries to shoot. The tutorial variants act only on the input the tutorial is
 * waiting for, then set its stage to RUNNING.
 */
using UnityEngine;


public class cInputManager : MonoBehaviour
{
  // Private
  bool m_bMobilePlatform = false;
  /// <summary>
  /// True from a touch's Began phase until that touch is read as a swipe or a tap. This keeps one
  /// gesture from firing twice.
  /// </summary>
  bool m_bTouchBegun = false;
  /// <summary>
  /// Screen position where the current touch or mouse press started. Swipe vectors are measured
  /// from here.
  /// </summary>
  Vector3 m_StartPosition = Vector3.zero;
  Vector3 m_EndPosition = Vector3.zero;
  cGameManager m_GameManager = null;
  cAnimationController m_AnimationController = null;
  private bool m_bMousePressed = false;



  /// <summary>
  /// Directions that a swipe or arrow key maps to. TryMove turns them into animation controller
  /// calls.
  /// </summary>
  enum eDirection
  {
    DIRECTION_UP,
    DIRECTION_DOWN,
    DIRECTION_LEFT,
    DIRECTION_RIGHT
  }

  // Use this for initialization
  void Start()
  {
    // Only Android and iPhone builds read touches. Every other platform reads keyboard and mouse.
    m_bMobilePlatform = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    // Needs an object tagged Player that carries cAnimationController when Start runs.
    m_AnimationController = GameObject.FindGameObjectWithTag("Player").GetComponent<cAnimationController>();
    m_GameManager = cGameManager.GetInstance();
    m_GameManager.RegisterInputManager(this);
  }

  // Update is called once per frame
  void Update()
  {
    if (m_GameManager.m_bGamePausedByPlayer)
    {
      return;
    }
    // Handle tutorial input
    if (m_GameManager.m_TutorialManager.m_bTutorialEnabled && m_GameManager.m_TutorialManager.m_bInputLocked)
    {
      // While the tutorial holds input, only tutorial handling runs, and it runs ahead of the
      // pause and runner checks below.
      ProcessTutorialInput();
      return;
    }

    if (m_GameManager.IsGamePaused() || !m_GameManager.IsRunnerAliveAndRunnerMode())
    {
      return;
    }

    // Jetpack and air drop take control of the runner. Clearing the press flags means a gesture
    // begun before them cannot finish as a swipe or tap afterwards.
    if (m_GameManager.m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK) || m_GameManager.m_bStartInAirDrop || m_GameManager.m_bGamePausedByPlayer)
    {
      ResetInput();
      return;
    }

    // Exactly one input family is read per frame: touch on mobile, and keyboard then mouse
    // elsewhere.
    if (m_bMobilePlatform)
    {
      ProcessTouchInput();
    }

    else
    {
      ProcessKeyboardInput();
      ProcessMouseInput();
    }
  }

  private void ProcessKeyboardInput()
  {
    // The else-if chain handles at most one key per frame, with the left arrow checked first and
    // Space last.
    if (Input.GetKeyDown(KeyCode.LeftArrow))
    {
      TryMove(eDirection.DIRECTION_LEFT);
    }

    else if (Input.GetKeyDown(KeyCode.RightArrow))
    {
      TryMove(eDirection.DIRECTION_RIGHT);
    }

    else if (Input.GetKeyDown(KeyCode.UpArrow))
    {
      TryMove(eDirection.DIRECTION_UP);
    }

    else if (Input.GetKeyDown(KeyCode.DownArrow))
    {
      TryMove(eDirection.DIRECTION_DOWN);
    }

    else if (Input.GetKeyDown(KeyCode.Space))
    {
      TryShoot();
    }
  }

  void TryShoot()
  {
    // The shooting manager decides whether a shot is allowed; this method only asks, then tries.
    if (m_GameManager.m_pShootingManager.IsShootingAllowed())
    {
      m_GameManager.m_pShootingManager.TryMakeShot();
    }
  }

  void ProcessMouseInput()
  {
    if (Input.GetMouseButtonDown(0))
    {
      m_StartPosition = Input.mousePosition;
      m_bMousePressed = true;
    }
    if (m_bMousePressed)
    {
      // While the button is held, the squared distance from the press point is compared with
      // cTweakables.GetMinimalSwipeLength() every frame.
      float sqDist = (Input.mousePosition - m_StartPosition).sqrMagnitude;
      bool bDistanceLied = (sqDist < cTweakables.GetMinimalSwipeLength());
      // This condition is true whenever the drag has reached the minimum, so a swipe fires
      // mid-drag without waiting for release. Clearing m_bMousePressed stops it from repeating.
      if (Input.GetMouseButtonUp(0) && !bDistanceLied || !bDistanceLied)
      {
        m_EndPosition = Input.mousePosition;
        m_bMousePressed = false;
        ProcessSwipe(m_EndPosition - m_StartPosition);
      }
      else if (Input.GetMouseButtonUp(0))
      {
        // A release short of the minimum is a tap, and it tries to shoot.
        if (bDistanceLied)
        {
          TryShoot();
        }
        else
        {
          m_bMousePressed = false;
        }
      }
      else if (!Input.GetMouseButton(0))
      {
        // Clears a press that is no longer held. This includes the frame after a tap release,
        // since the tap leaves the flag set.
        m_bMousePressed = false;
      }
    }
  }

  void ProcessTouchInput()
  {
    // Only the first touch is read; other fingers are ignored.
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch(0).phase == TouchPhase.Began)
      {
        m_StartPosition = Input.GetTouch(0).position;
        m_bTouchBegun = true;
      }

      // Check distance on the fly
      else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
      {
        // A held touch becomes a swipe the moment it passes the minimum, before lift-off. Clearing
        // m_bTouchBegun then makes its later Ended phase do nothing.
        if (m_bTouchBegun)
        {
          m_EndPosition = Input.GetTouch(0).position;
          float sqDist = (m_EndPosition - m_StartPosition).sqrMagnitude;
          if (sqDist > cTweakables.GetMinimalSwipeLength())
          {
            m_bTouchBegun = false;
            ProcessSwipe(m_EndPosition - m_StartPosition);
          }
        }
      }

      // Tap or swipe
      else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
      {
        // At lift-off for a touch not yet used, short drags shoot and longer ones swipe.
        if (m_bTouchBegun)
        {
          m_EndPosition = Input.GetTouch(0).position;
          m_bTouchBegun = false;

          bool bDistanceLied = (m_EndPosition - m_StartPosition).sqrMagnitude < cTweakables.GetMinimalSwipeLength();

          // It's a tap
          if (bDistanceLied)
          {
            TryShoot();
          }

          // Else it's a swipe
          else
          {
            ProcessSwipe(m_EndPosition - m_StartPosition);
          }
        }
      }
    }
    // No touch but touch begun, check on the last time
    else if (m_bTouchBegun)
    {
      // A touch that vanished without an Ended phase being seen is settled here, using the last
      // recorded end position.
      m_bTouchBegun = false;
      bool bDistanceLied = (m_EndPosition - m_StartPosition).sqrMagnitude < cTweakables.GetMinimalSwipeLength();

      // It's a tap
      if (bDistanceLied)
      {
        TryShoot();
      }
      // Else it's a swipe
      else
      {
        ProcessSwipe(m_EndPosition - m_StartPosition);
      }
    }
  }

  void ProcessSwipe(Vector3 vSwipe)
  {
    // The larger axis wins and ties go vertical. For example, (30, -10) moves right, (10, 10)
    // jumps, and a zero vector does nothing.
    if (Mathf.Abs(vSwipe.x) > Mathf.Abs(vSwipe.y))
    {
      if (vSwipe.x > 0.0f)
      {
        // Swipe right
        TryMove(eDirection.DIRECTION_RIGHT);
      }
      else if (vSwipe.x < 0.0f)
      {
        // Swipe left
        TryMove(eDirection.DIRECTION_LEFT);
      }
    }
    else
    {
      if (vSwipe.y > 0.0f)
      {
        // Swipe up
        TryMove(eDirection.DIRECTION_UP);
      }
      else if (vSwipe.y < 0.0f)
      {
        // Swipe down
        TryMove(eDirection.DIRECTION_DOWN);
      }
    }
  }

  void TryMove(eDirection direction)
  {
    // Left and right become lane moves, up becomes a jump and down becomes a slide on
    // cAnimationController.
    switch (direction)
    {
      case eDirection.DIRECTION_LEFT:
        {
          m_AnimationController.TryMoveLeft();
          break;
        }
      case eDirection.DIRECTION_RIGHT:
        {
          m_AnimationController.TryMoveRight();
          break;
        }
      case eDirection.DIRECTION_UP:
        {
          m_AnimationController.TryJump();
          break;
        }
      case eDirection.DIRECTION_DOWN:
        {
          m_AnimationController.TrySlide();
          break;
        }

    }
  }

  /// <summary>
  /// Clears both press flags so no started gesture completes. The stored positions are kept, and
  /// the next press overwrites them.
  /// </summary>
  public void ResetInput()
  {
    m_bTouchBegun = false;
    m_bMousePressed = false;
  }

  void ProcessTutorialInput()
  {
    // Passes the input the tutorial is currently waiting for into the same platform split used in
    // normal play.
    if (m_bMobilePlatform)
    {
      ProcessTutorialTouchInput(m_GameManager.m_TutorialManager.m_WaitForInput);
    }

    else
    {
      ProcessTutorialKeyboardInput(m_GameManager.m_TutorialManager.m_WaitForInput);
      ProcessTutorialMouseInput(m_GameManager.m_TutorialManager.m_WaitForInput);
    }
  }

  void ProcessTutorialMouseInput(cTutorialManager.eInput waitingForInput)
  {
    if (Input.GetMouseButtonDown(0))
    {
      m_StartPosition = Input.mousePosition;
      m_bMousePressed = true;
    }
    if (m_bMousePressed)
    {
      float sqDist = (Input.mousePosition - m_StartPosition).sqrMagnitude;
      bool bDistanceLied = (sqDist < cTweakables.GetMinimalSwipeLength());
      // Uses the same mid-drag swipe rule as ProcessMouseInput, but the swipe only counts if it
      // matches the direction the tutorial is waiting for.
      if (Input.GetMouseButtonUp(0) && !bDistanceLied || !bDistanceLied)
      {
        m_EndPosition = Input.mousePosition;
        m_bMousePressed = false;
        ProcessTutorialSwipe(m_EndPosition - m_StartPosition, waitingForInput);
      }
      else if (Input.GetMouseButtonUp(0) && bDistanceLied)
      {
        // In the waiting stage, a tap only advances a TAP step and never shoots. Outside the
        // waiting stage, a tap tries to shoot.
        if (m_GameManager.m_TutorialManager.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT)
        {
          if (waitingForInput == cTutorialManager.eInput.TAP)
          {
            m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
          }
        }

        else if (m_GameManager.m_pShootingManager.IsShootingAllowed())
        {
          m_GameManager.m_pShootingManager.TryMakeShot();
        }
      }
      else if (!Input.GetMouseButton(0))
      {
        m_bMousePressed = false;
      }
    }
  }

  /// <summary>
  /// Mirrors ProcessTouchInput, but judges taps and swipes against the input the tutorial is
  /// waiting for.
  /// </summary>
  void ProcessTutorialTouchInput(cTutorialManager.eInput waitingForInput)
  {
    if (Input.touchCount > 0)
    {
      if (Input.GetTouch(0).phase == TouchPhase.Began)
      {
        m_StartPosition = Input.GetTouch(0).position;
        m_bTouchBegun = true;
      }

      // Check distance on the fly
      else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
      {
        if (m_bTouchBegun)
        {
          m_EndPosition = Input.GetTouch(0).position;
          float sqDist = (m_EndPosition - m_StartPosition).sqrMagnitude;
          if (sqDist > cTweakables.GetMinimalSwipeLength())
          {
            m_bTouchBegun = false;
            ProcessTutorialSwipe(m_EndPosition - m_StartPosition, waitingForInput);
          }
        }
      }

      // Tap or swipe
      else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
      {
        if (m_bTouchBegun)
        {
          m_EndPosition = Input.GetTouch(0).position;
          m_bTouchBegun = false;

          bool bDistanceLied = (m_EndPosition - m_StartPosition).sqrMagnitude < cTweakables.GetMinimalSwipeLength();
          
          // It's a tap
          if (bDistanceLied)
          {
            if (m_GameManager.m_TutorialManager.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT)
            {
              if (waitingForInput == cTutorialManager.eInput.TAP)
              {
                m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
              }
            }

            else if (m_GameManager.m_pShootingManager.IsShootingAllowed())
            {
              m_GameManager.m_pShootingManager.TryMakeShot();
            }
          }

          // Else it's a swipe
          else
          {
            ProcessTutorialSwipe(m_EndPosition - m_StartPosition, waitingForInput);
          }
        }
      }
    }
  }

  void ProcessTutorialKeyboardInput(cTutorialManager.eInput waitingForInput)
  {

    // In the waiting stage, only the awaited arrow moves the runner and resumes the tutorial; any
    // other key is ignored.
    if (m_GameManager.m_TutorialManager.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT)
    {
      if (Input.GetKeyDown(KeyCode.LeftArrow) && waitingForInput == cTutorialManager.eInput.SWIPE_LEFT)
      {
        TryMove(eDirection.DIRECTION_LEFT);
        m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);

      }

      else if (Input.GetKeyDown(KeyCode.RightArrow) && waitingForInput == cTutorialManager.eInput.SWIPE_RIGHT)
      {
        TryMove(eDirection.DIRECTION_RIGHT);
        m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
      }

      else if (Input.GetKeyDown(KeyCode.UpArrow) && waitingForInput == cTutorialManager.eInput.SWIPE_UP)
      {
        TryMove(eDirection.DIRECTION_UP);
        m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
      }

      else if (Input.GetKeyDown(KeyCode.DownArrow) && waitingForInput == cTutorialManager.eInput.SWIPE_DOWN)
      {
        TryMove(eDirection.DIRECTION_DOWN);
        m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
      }
    }

    else if (Input.GetKeyDown(KeyCode.Space))
    {
      // Outside the waiting stage, arrows do nothing and Space tries to shoot.
      if (m_GameManager.m_TutorialManager.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT)
      {
        if (waitingForInput == cTutorialManager.eInput.TAP)
        {
          m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
        }
      }

      else if (m_GameManager.m_pShootingManager.IsShootingAllowed())
      {
        m_GameManager.m_pShootingManager.TryMakeShot();
      }
    }
  }
  void ProcessTutorialSwipe(Vector3 vSwipe, cTutorialManager.eInput waitingForInput)
  {
    // Swipes outside the waiting stage are dropped rather than turned into moves.
    if (m_GameManager.m_TutorialManager.m_Stage != cTutorialManager.eStage.WAIT_FOR_INPUT)
    {
      return;
    }

    // Uses the same axis rule as ProcessSwipe. A swipe in any direction other than the awaited one
    // is ignored, and the tutorial keeps waiting.
    if (Mathf.Abs(vSwipe.x) > Mathf.Abs(vSwipe.y))
    {
      if (vSwipe.x > 0.0f)
      {
        // Swipe right
        if (waitingForInput == cTutorialManager.eInput.SWIPE_RIGHT)
        {
          TryMove(eDirection.DIRECTION_RIGHT);
          m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
        }
      }
      else if (vSwipe.x < 0.0f)
      {
        // Swipe left
        if (waitingForInput == cTutorialManager.eInput.SWIPE_LEFT)
        {
          TryMove(eDirection.DIRECTION_LEFT);
          m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
        }
      }
    }

    else
    {
      if (vSwipe.y > 0.0f)
      {
        // Swipe up
        if (waitingForInput == cTutorialManager.eInput.SWIPE_UP)
        {
          TryMove(eDirection.DIRECTION_UP);
          m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
        }
      }
      else if (vSwipe.y < 0.0f)
      {
        // Swipe down
        if (waitingForInput == cTutorialManager.eInput.SWIPE_DOWN)
        {
          TryMove(eDirection.DIRECTION_DOWN);
          m_GameManager.m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.RUNNING);
        }
      }
    }
  }
}
