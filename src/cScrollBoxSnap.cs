using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Snaps a ScrollRect to evenly spaced pages. Page positions are sampled from normalized scroll
/// values, the content is lerped to them, and flicks move one page.
/// </summary>
[RequireComponent( typeof( ScrollRect ) )]
public class cScrollBoxSnap : MonoBehaviour
{
    [Tooltip( "the container the screens or pages belong to" )]
    public Transform m_ScreensContainer; // screens or pages should have the same parent for this script to work
    [Tooltip("how many screens or pages are there within the content")]
    public int m_NumScreens = 1;
    [Tooltip("which screen or page to start on (zero based)")]
    public int m_StartingScreen = 0;
    public float m_Threshold = 25.0f;

    List<Vector3> m_Positions = new List<Vector3>( ); // stores each screen position

    private ScrollRect m_ScrollRect; // the scroll rect holding our screens
    Vector3 m_LerpTarget; // if we are scrolling our screens will lerp to this position
    bool m_Lerp; // Are we currently scrolling to a new screen
    public float m_LerpDistance; // the distance between the content (current position) and the target position (used in drag end)

    public enum eScrollType
    {
        SCROLL_VERTICAL = 0,
        SCROLL_HORIZONTAL = 1
    }
    public eScrollType m_ScrollType = eScrollType.SCROLL_VERTICAL; // Whether the scrollbox scrolls vertically or horizontally
    public bool m_NoManualScrolling = true; // no player input so would only scroll when setting via script

    private int m_MoveToScreen; // the screen we are trying to currently snap to
    private int m_CurrentScreen; // the current screen we are snapped to

    private bool isDragging = false;
    private bool m_bDoAction = true;
    public float m_VelocityBoundary = 50.0f;
    public float m_DecelerationRate = 0.001f;

    public UnityEvent m_OnScreenSelected;

    // Use this for initialization
    public void Start()
    {
        m_ScrollRect = gameObject.GetComponent<ScrollRect>();
        // Inertia is off until a drag starts. Update uses inertia being true as the sign that a
        // drag has been released and has not snapped yet.
        m_ScrollRect.inertia = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(m_Lerp)
        {
            // Eases 10×deltaTime of the remaining gap each frame and snaps once within 1 unit. At
            // 60 fps that is about 17% per frame.
            m_ScreensContainer.localPosition = Vector3.Lerp( m_ScreensContainer.localPosition, m_LerpTarget, Time.deltaTime * 10.0f );
            if( Vector3.Distance( m_ScreensContainer.localPosition, m_LerpTarget ) <= 1.0f )
            {
                m_ScreensContainer.localPosition = m_LerpTarget;
                m_Lerp = false;
                m_CurrentScreen = m_MoveToScreen;

                // Manual scrolling on the configured axis comes back only after the snap finishes.
                // StartScroll turns it off for the duration of the move.
                if( m_ScrollType == eScrollType.SCROLL_HORIZONTAL && !m_NoManualScrolling )
                {
                    m_ScrollRect.horizontal = true;
                }
                else if( m_ScrollType == eScrollType.SCROLL_VERTICAL && !m_NoManualScrolling )
                {
                    m_ScrollRect.vertical = true;
                }

                if (m_bDoAction)
                {
                    m_OnScreenSelected.Invoke();
                }

                // A MoveToScreen(…, false) suppresses only the one screen-selected event; the flag
                // then resets.
                m_bDoAction = true;
            }
        }
        else if (!isDragging && m_ScrollRect.inertia == true)
        {
            // apply an inertia when horizontal
            if (m_ScrollRect.velocity.x < m_VelocityBoundary)
            {
                // Snapping starts once horizontal speed drops inside ±m_VelocityBoundary. Only the
                // x velocity is checked, even for vertical scrollers.
                if (m_ScrollRect.velocity.x > -m_VelocityBoundary)
                {
                    m_Lerp = true;
                    m_LerpTarget = FindClosestFrom(m_ScreensContainer.localPosition, m_Positions);
                    m_ScrollRect.inertia = false;

                    // The closest page differs from the current one, or the release was faster
                    // than 250. In either case the target may move one page in the flick
                    // direction.
                    if( m_CurrentScreen != m_MoveToScreen)
                    {
                        VelocityBasedItemSelection();
                    }
                    else if( m_ScrollRect.velocity.x > 250.0f || m_ScrollRect.velocity.x < -250.0f )
                    {
                        VelocityBasedItemSelection();
                    }

                    m_bDoAction = true;
                }
            }
        }
    }

    /// <summary>
    /// When player has flicked right or left on the scroll rect, assign it to go to the item in that direction
    /// </summary>
    private void VelocityBasedItemSelection()
    {
        if( m_ScrollRect.velocity.x < 0.0f )
        {
            // Negative x velocity moves to the next page, but only if the nearest page lies behind
            // the content and a next page exists.
            if( m_LerpTarget.x > m_ScreensContainer.localPosition.x && m_MoveToScreen < m_NumScreens - 1 )
            {
                ++m_MoveToScreen;
                m_LerpTarget = m_Positions[m_MoveToScreen];
            }
        }
        else if( m_ScrollRect.velocity.x > 0.0f )
        {
            if( m_LerpTarget.x < m_ScreensContainer.localPosition.x && m_MoveToScreen > 0 )
            {
                --m_MoveToScreen;
                m_LerpTarget = m_Positions[m_MoveToScreen];
            }
        }
    }

    // resets all our variables
    public void ResetToDefault( int numScreens )
    {
        m_Lerp = false;
        m_NumScreens = numScreens; // the number of screens belonging to the scroller
        m_MoveToScreen = m_StartingScreen;
        m_CurrentScreen = m_StartingScreen;


        m_Positions.Clear();
        if( m_NumScreens > 0 )
        {
            // store all the screens positions
            for( int i = 0; i < m_NumScreens; ++i )
            {
                // change the scroll rect to be horizontal of vertical to find all the positions
                if( m_ScrollType == eScrollType.SCROLL_VERTICAL )
                {
                    // Positions are sampled by setting the normalized position, which moves the
                    // content. With 3 screens the samples are at 0, 0.5 and 1. With a single
                    // screen this divides by zero, giving NaN.
                    m_ScrollRect.verticalNormalizedPosition = (float)i / (float)( m_NumScreens - 1 );
                }
                else
                {
                    m_ScrollRect.horizontalNormalizedPosition = (float)i / (float)( m_NumScreens - 1 );
                }

                m_Positions.Add( m_ScreensContainer.localPosition ); // grab the screen container's position
            }

            // set our screen container position to our starting screen
            m_ScreensContainer.localPosition = m_Positions[m_CurrentScreen];
        }

        m_LerpTarget = m_ScreensContainer.localPosition;
        m_ScrollRect.verticalNormalizedPosition = (float)m_StartingScreen / (float)( m_NumScreens - 1 );


        // If we have player scrolling on this one - keep it on
        if( m_ScrollType == eScrollType.SCROLL_HORIZONTAL && !m_NoManualScrolling )
        {
            m_ScrollRect.horizontal = true;
        }
        else if( m_ScrollType == eScrollType.SCROLL_VERTICAL && !m_NoManualScrolling )
        {
            m_ScrollRect.vertical = true;
        }
    }

    /// <summary>
    /// Move to a specific screen, starts off the lerp method
    /// </summary>
    /// <param name="screenNo">screen number to move to</param>
    public void MoveToScreen( int screenNo, bool doAction = true)
    {
        if( screenNo != m_CurrentScreen )
        {
            StartScroll( screenNo );
        }

        m_bDoAction = doAction;
    }
    
    private void StartScroll( int screenNo )
    {
        if( m_ScrollRect == null )
        {
            return;
        }

        // A scroll starts only while manual scrolling on this axis is on, which means no other
        // snap is running, or when manual scrolling is disabled altogether.
        if( ( m_ScrollRect.vertical && m_ScrollType == eScrollType.SCROLL_VERTICAL || 
            m_ScrollRect.horizontal && m_ScrollType == eScrollType.SCROLL_HORIZONTAL ||  m_NoManualScrolling ) )
        {
            m_ScrollRect.vertical = false;
            m_ScrollRect.horizontal = false;

            m_Lerp = true; // lerp to the new screen and save which screen position we desire
            m_MoveToScreen = screenNo;
            m_LerpTarget = FindScreenPos( m_MoveToScreen );

            cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.UI_MENU_SWIPE, null, true );
        }
    }


    /// <summary>
    /// Event to finish off the drag - apply some inertia
    /// </summary>
    public void DragEnd()
    {
        isDragging = false;
        // Applied only when the drag ends. The low default of 0.001 makes the released content
        // slow down almost at once, so the snap starts soon.
        m_ScrollRect.decelerationRate = m_DecelerationRate;

        cGameManager.GetInstance().m_AudioManager.TryPlaySound( cAudioManager.eSound.UI_MENU_SWIPE, null, true );
    }

    public void OnDrag()
    {
        m_ScrollRect.inertia = true;
        isDragging = true;
        m_Lerp = false;
    }

    /// <summary>
    /// Find the target screen's position
    /// </summary>
    /// <param name="screenNum">target screen index</param>
    /// <returns>the screen's position</returns>
    private Vector3 FindScreenPos( int screenNum )
    {
        if( screenNum >= 0 && screenNum < m_Positions.Count )
        {
            return m_Positions[screenNum];    // use specified screen num to return that screen position (used when player presses a button to move to specific screen)
        }
        else
        {
            // An out-of-range page number keeps the content on the current page.
            return m_Positions[m_CurrentScreen]; // if not - stay on current screen
        }
    }

    /// <summary>
    /// Find closest target screen from a starting position (used in Drag Ending)
    /// </summary>
    /// <param name="start">starting position from which to find screen position</param>
    /// <param name="positions">list of screen positions</param>
    /// <returns>The screen closest to the start position</returns>
    private Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        Vector3 closest = Vector3.zero;

        //Finding closest distance
        m_LerpDistance = float.PositiveInfinity;
        int index = 0;
        foreach (Vector3 point in m_Positions)
        {
            if (Vector3.Distance(start, point) < m_LerpDistance)
            {
                m_LerpDistance = Vector3.Distance(start, point);
                closest = point;
                // Side effect: also sets the page to snap to. VelocityBasedItemSelection relies on
                // this.
                m_MoveToScreen = index;
            }
            index++;
        }

        return closest;
    }

    /// <summary>
    /// Gets the current screen we are on
    /// </summary>
    public int GetCurrentScreen()
    {
        return m_CurrentScreen;
    }

    /// <summary>
    /// Gets the distance between the screen positions and the current showing screen position
    /// </summary>
    /// <param name="index">index of screen position</param>
    public float GetItemDistance(int index)
    {
        return Vector3.Distance( m_ScreensContainer.localPosition, m_Positions[index] );
    }

    /// <summary>
    /// Gets the distance between the screen positions and the current showing screen position on the x axis
    /// </summary>
    /// <param name="index">index of screen position</param>
    public float GetItemXDistance( int index )
    {
        return Mathf.Abs( m_ScreensContainer.localPosition.x - m_Positions[index].x );
    }
}
