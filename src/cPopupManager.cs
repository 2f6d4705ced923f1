using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using ElneRex;

/// <summary>
/// Singleton popup controller that holds every popup under m_PopupsAttachedTo by GameObject name,
/// queues open requests and shows them one per frame from Update. The active list is a stack whose
/// top is index 0.
/// </summary>
public class cPopupManager : MonoBehaviour
{
    //static instance of this class
    private static cPopupManager m_Instance = null;


    /// <summary>
    /// Raised once for each popup registered in InitialisePopups. The empty delegate lets it be
    /// invoked with no subscribers.
    /// </summary>
    public static Action<string> OnPopupAdded = delegate { };

    
    //if we havent initialised then this is how long we wait before doing so
    private const float m_InitialisationDelay = 4.0f;
    //this is where we get the popups to be parented too when we initialise
    public Transform m_PopupsAttachedTo;
    ////the canvas of attached popups
    private Canvas m_PopupUICanvas;
    /////this way we can enable/disable input to popups above by turning off this raycaster
    private GraphicRaycaster m_GraphicRaycaster;
    ////this is our background that goes between popups
    public cPopupBackground m_PopupBackground;
    //event to be executed when popup shows up
    public UnityEvent m_OnPopupShow;
    //event to be executed when popup hides
    public UnityEvent m_OnPopupHide;
    
    //allow popups to be added to queue through other classes
    private bool m_PopupsCanBeScheduled = false;
    //whether we are initialised
    public bool m_PopupsInitialised = false;
    //how long we've been waiting to initialise
    private float m_InitialisationTimer = 0.0f;
    //the list of popups we have
    private Dictionary<string, cPopupBase> m_Popups = new Dictionary<string, cPopupBase>();
    //the q of popups we need to show
    private List<string> m_PopupQueue = new List<string>();
    //the active popups (our stack)
    private List<string> m_ActivePopups = new List<string>();

    /// <summary>
    /// The first instance survives scene loads. Any later copy destroys itself, but the background
    /// code below still runs on that copy.
    /// </summary>
    void Awake()
    {
        //truly one and only
        if( m_Instance == null )
        {
            m_Instance = this;
            DontDestroyOnLoad( this.gameObject );
        }
        else
        {
            // DestroyImmediate takes the duplicate out in this frame, so its Start and Update
            // never run. That keeps the static events from gaining a second set of subscribers.
            DestroyImmediate( this.gameObject );
        }

        //turn off background initially - no crazy flashing
        if( m_PopupBackground != null )
        {
            m_PopupBackground.gameObject.SetActive( false );
        }
    }


    public static cPopupManager GetInstance()
    {
        return m_Instance;
    }


    /// <summary>
    /// allow external methods to call scheduling of popups
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public void AllowPopupsToBeScheduled( bool state )
    {
        m_PopupsCanBeScheduled = state;
    }


    // Use this for initialization
    void Start()
    {
        m_GraphicRaycaster = GetComponent<GraphicRaycaster>();

        //turn off background initially - no crazy flashing
        if( m_PopupBackground != null )
        {
            m_PopupBackground.gameObject.SetActive( false );
        }

        // These subscriptions are never removed. Because only the surviving singleton reaches
        // Start, each handler is added once per app run.
        OnPopupAdded += cStorePopupController.popupAddedAction;

        cFatStoreManager.OnStartMarketPurchase += cStorePopupController.startMarketOperationAction;
        cFatStoreManager.OnEndMarketPurchase += cStorePopupController.endMarketOperationAction;

        cFatStoreManager.OnStartMarketRestore += cStorePopupController.startMarketOperationAction;
        cFatStoreManager.OnEndMarketRestore += cStorePopupController.endMarketOperationAction;

        // Starts the top-up popup flow when the store reports that the player cannot afford an
        // item.
        cFatStoreManager.OnCantAffordVirtualItem += ShowCantAffordItemPopup;

        cFatStoreManager.OnStoreAccessDuringSync += cStorePopupController.storeAccessDuringSyncAction;
        cFatStoreManager.OnSoomlaSyncStarted += cStorePopupController.startOfSyncAction;
        cFatStoreManager.OnSoomlaSyncFinished += cStorePopupController.endOfSyncAction;

        ZendeNor.cFacebookManager.OnManualFBLoginCall += cStorePopupController.manualFBLoginAction;
    }

    // Update is called once per frame
    void Update()
    {
        //are we initialised
        if( m_PopupsCanBeScheduled )
        {
            // Registration waits until scheduling has been allowed and then m_InitialisationDelay
            // (4 s) more has passed, so other systems can set up first. Until then, queued names
            // just build up.
            if( !m_PopupsInitialised )
            {
                //wait a few seconds to let other things initialise
                m_InitialisationTimer += Time.deltaTime;
                // Once InitialisePopups sets m_PopupsInitialised, this branch is never taken again
                // and the timer stops counting.
                if( m_InitialisationTimer > m_InitialisationDelay )
                {
                    //time to try and intialise popups
                    InitialisePopups();

                    //turn off background initially - no crazy flashing
                    if( m_PopupBackground != null )
                    {
                        m_PopupBackground.gameObject.SetActive( false );
                    }
                }
            }//not initialised yet
            else
            {
                //is there a popup to show
                if( AreAnyPopupsInQueue() )
                {
                    // Queue entries can outlive their popup, for example names queued before
                    // registration that don't match any child. Those are dropped one per frame,
                    // and the frame ends early.
                    if( !m_Popups.ContainsKey( m_PopupQueue[0] ) )
                    {
                        //popup was removed or not setup, remove it
                        m_PopupQueue.RemoveAt( 0 );
                        return;
                    }
                    else
                    {
                        //are there other popups active
                        if( AreAnyPopupsActive() )
                        {
                            //this is a popup that is meant to show above others
                            if( m_Popups[m_PopupQueue[0]].ShowOverOtherPopups() == true )
                            {
                                //it isn's already active
                                if( IsPopupActive( m_PopupQueue[0] ) == false )
                                {
                                    //turn it on and try and show it
                                    m_Popups[m_PopupQueue[0]].gameObject.SetActive( true );

                                    //wont show until background is ready
                                    if( m_Popups[m_PopupQueue[0]].OpenPopup( false ) )
                                    {
                                        //add to active popup list
                                        m_ActivePopups.Insert( 0, m_PopupQueue[0] );
                                        //remove from queue
                                        m_PopupQueue.RemoveAt( 0 );
                                    }
                                    else
                                    {
                                        // OpenPopup returned false, so the popup is switched off
                                        // again and stays at the head of the queue. It is retried
                                        // next frame.
                                        m_Popups[m_PopupQueue[0]].gameObject.SetActive( false );
                                    }
                                }
                            }
                        }
                        else
                        {
                            //make sure the popups are visible - only turned off last time
                            ShowCanvas();
                            
                            //turn it on and try and show it
                            m_Popups[m_PopupQueue[0]].gameObject.SetActive( true );

                            //wont show until background is ready
                            if( m_Popups[m_PopupQueue[0]].OpenPopup( false ) )
                            {
                                //add to active popup list
                                m_ActivePopups.Insert( 0, m_PopupQueue[0] );
                                //remove from queue
                                m_PopupQueue.RemoveAt( 0 );
                            }
                            else
                            {
                                // Same retry rule as above: the popup stays queued until OpenPopup
                                // accepts it.
                                m_Popups[m_PopupQueue[0]].gameObject.SetActive( false );
                            }

                            //turn on background
                            if( m_PopupBackground != null )
                            {
                                // Only the first popup of a stack turns the background on. Popups
                                // shown over others reuse the background that is already there.
                                m_PopupBackground.gameObject.SetActive( true );
                                m_PopupBackground.ShowBackground( false );
                            }
                        }
                    }
                }
                //hide the background and turn back on if there are no popups to show
                if( m_PopupBackground != null && AreAnyPopupsActive() == false && AreAnyPopupsInQueue() == false )
                {
                    //no popups to show but it's visible then hide it
                    if( m_PopupBackground.IsVisible() )
                    {
                        // With nothing active, the background fades out if it is fully shown, is
                        // cut instantly if it is still fading in, and otherwise goes through
                        // RecoverFromError. The canvas is then disabled.
                        m_PopupBackground.HideBackground( false );
                    }
                    else if( m_PopupBackground.IsBecommingVisible() )
                    {
                        m_PopupBackground.HideBackground( true ); //instant transition
                    }
                    else
                    {
                        //something went wrong, try to recover
                        m_PopupBackground.RecoverFromError();
                    }

                    //turn off the canvas
                    HideCanvas();
                }
            }
        }
    }


    /// <summary>
    /// Enable or disable the graphic raycaster and with it touch input.
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void EnableGraphicRaycaster( bool enable )
    {
        if( m_GraphicRaycaster != null )
        {
            m_GraphicRaycaster.enabled = enable;
        }
    }


    // handle whether the popups should be drawn or not - would the backgroun be visible
    private void ShowCanvas()
    {
        // Checking the enabled state first means m_OnPopupShow/m_OnPopupHide fire only on a real
        // change, even though Update calls these every frame.
        if( m_PopupUICanvas != null && m_PopupUICanvas.enabled == false )
        {
            m_PopupUICanvas.enabled = true;
            m_OnPopupShow.Invoke();
        }
    }
    private void HideCanvas()
    {
        if( m_PopupUICanvas != null && m_PopupUICanvas.enabled == true )
        {
            m_PopupUICanvas.enabled = false;
            m_OnPopupHide.Invoke();
        }
    }


    /// <summary>
    /// Initialise all the popups under the m_PopupsAttachedTo object, adding them to our popup list.
    /// </summary>
    private void InitialisePopups()
    {
        // Clearing both lists means calling this again starts from an empty registry. The queue is
        // left alone on purpose so that early requests survive.
        m_Popups.Clear();
        m_ActivePopups.Clear();

        if( m_PopupsAttachedTo != null )
        {
            //get the canvas
            m_PopupUICanvas = m_PopupsAttachedTo.GetComponent<Canvas>();
            if( m_PopupUICanvas != null )
            {
                //turn off initially - this way wont see all popups all lined up in the corner
                m_PopupUICanvas.enabled = false;
            }

            int numChildren = m_PopupsAttachedTo.childCount;
            for( int i = 0; i < numChildren; ++i )
            {
                GameObject child = m_PopupsAttachedTo.GetChild( i ).gameObject;
                // Every child is deactivated, including children without a cPopupBase.
                child.SetActive( false );
                cPopupBase popup = child.GetComponent<cPopupBase>();
                if( popup != null )
                {
                    //add to list of popups - prevent double entries
                    if( m_Popups.ContainsKey( child.name ) )
                    {
                        Debug.LogError( "PopupManager already contains a popup with name '" + child.name + "'. You should have a unique name per popup" );
                    }
                    else
                    {
                        m_Popups.Add( child.name, popup );

                        OnPopupAdded( child.name );
                    }
                }
            }
        }

        m_PopupsInitialised = true;
    }


    /// <summary>
    /// Determines whether any popup is active. If a popup is open but not active it will return false (so we can keep showing popups that only show over other popups).
    /// </summary>
    /// <returns><c>true</c> if any popups are active; otherwise, <c>false</c>.</returns>
    public bool AreAnyPopupsActive()
    {
        if( m_ActivePopups.Count > 0 )
            return true;
        else
            return false;
    }


    /// <summary>
    /// Get the number of currently active popups.
    /// </summary>
    /// <returns>The number of active popups.</returns>
    public int GetNumberOfActivePopups()
    {
        return m_ActivePopups.Count;
    }


    /// <summary>
    /// Determines whether any popups are in queue
    /// </summary>
    /// <returns><c>true</c> if any popups are in queue; otherwise, <c>false</c>.</returns>
    public bool AreAnyPopupsInQueue()
    {
        if( m_PopupQueue.Count > 0 )
            return true;
        else
            return false;
    }


    /// <summary>
    /// Whether there are popups currently in the queue
    /// </summary>
    /// <returns><c>true</c> if the queue holds any popups; otherwise, <c>false</c>.</returns>
    public bool GetNumberOfPopupsInQueue()
    {
        return ( m_PopupQueue.Count > 0 );
    }


    /// <summary>
    /// Let other scripts know if they have defined a popup and are wondering about whether it is currently active
    /// </summary>
    /// <returns><c>true</c>, if popup is active, <c>false</c> otherwise.</returns>
    /// <param name="popupName">Popup name.</param>
    public bool IsPopupActive( string popupName )
    {
        foreach( string name in m_ActivePopups )
        {
            if( string.Compare( popupName, name ) == 0 )
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Let other scripts know if they have defined a popup and are wondering about whether it is currently active
    /// </summary>
    /// <returns><c>true</c>, if popup is active, <c>false</c> otherwise.</returns>
    /// <param name="popup">Popup.</param>
    public bool IsPopupActive( cPopupBase popup )
    {
        foreach( string name in m_ActivePopups )
        {
            if( popup.gameObject.name == name )
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Is the popup in queue.
    /// </summary>
    /// <returns><c>true</c>, if popup was in queue, <c>false</c> otherwise.</returns>
    /// <param name="popupName">Popup name.</param>
    public bool IsPopupInQueue( string popupName )
    {
        if( m_PopupQueue.Contains( popupName ) )
            return true;
        else
            return false;
    }


    /// <summary>
    /// Open a new popup with specified name - adds it to queue.
    /// </summary>
    /// <param name="popupName">Popup name.</param>
    public void OpenPopup( string popupName )
    {
        //popups not registered yet - queue it, unknown names are dropped once initialised
        if( !m_PopupsInitialised )
        {
            m_PopupQueue.Add( popupName );
            return;
        }

        if( !m_Popups.ContainsKey( popupName ) )
        {
            Debug.LogError( "Popup " + popupName + " doesnt exist in m_Popups" );
            return;
        }

        //if it's already active then dont add it again
        if( IsPopupActive( popupName ) && m_Popups[popupName].AllowMultipleVersionsOfPopupInQueue() == false )
        {
            Debug.Log( "Popup " + popupName + " is already active" );
            return;
        }

        //if it's in queue, dont add it again
        if( IsPopupInQueue( popupName ) && m_Popups[popupName].AllowMultipleVersionsOfPopupInQueue() == false )
        {
            Debug.Log( "Popup " + popupName + " is already in the queue" );
            return;
        }

        //add to queue
        m_PopupQueue.Add( popupName );
    }


    /// <summary>
    /// Close popup.
    /// </summary>
    /// <param name="popupName">Popup name.</param>
    public bool ClosePopup( string popupName )
    {
        if( m_ActivePopups.Contains( popupName ) )
        {
            // Only asks the popup to close. The name stays on the active list until
            // RemovePopupFromActiveList is called.
            m_Popups[popupName].ClosePopup( false );
            return true;
        }
        
        return false;
    }


    /// <summary>
    /// Close the top m_most popup.
    /// </summary>
    public bool CloseTopMostPopup()
    {
        if( m_ActivePopups.Count > 0 )
        {
            m_Popups[m_ActivePopups[0]].ClosePopup( false );
            return true;
        }
        return false;
    }


    /// <summary>
    /// Close all popups.
    /// </summary>
    public void CloseAllPopups()
    {
        int numPopups = m_ActivePopups.Count;
        // Iterates over a count taken up front. If ClosePopup removes entries from m_ActivePopups
        // synchronously, the indices shift while this loop runs.
        for( int i = 0; i < numPopups; ++i )
        {
            m_Popups[m_ActivePopups[i]].ClosePopup( false );
        }
    }


    /// <summary>
    /// Remove the popup from queue.
    /// </summary>
    /// <param name="popupName">Popup name.</param>
    public bool RemovePopupFromQueue( string popupName )
    {
        if( m_PopupQueue.Contains( popupName ) )
        {
            // List.Remove takes out only the first matching entry, so other copies of a
            // multi-version popup stay queued.
            m_PopupQueue.Remove( popupName );
            return true;
        }

        return false;
    }


    /// <summary>
    /// Removes the popup from the active popups list
    /// </summary>
    /// <param name="popupName">Popup name.</param>
    public void RemovePopupFromActiveList( string popupName, bool force = false )
    {
        if( m_ActivePopups.Contains( popupName ) )
        {
            // An entry that is still open is kept unless force is set. This stops the stack from
            // losing a popup that is still on screen.
            if( m_Popups[popupName].IsPopupActive() && !force )
            {
                Debug.Log( "You shouldn't try and remove the popup from the active list whilst it's still open! Close it first" );
            }
            else
            {
                m_ActivePopups.Remove( popupName );
            }
        }
    }


    /// <summary>
    /// Get the popup associated with popupName
    /// </summary>
    /// <returns>The popup object or <c>null</c> if popupName is not a valid popup object name.</returns>
    /// <param name="popupName">Popup object name.</param>
    public cPopupBase GetPopup( string popupName )
    {
        if( m_Popups.ContainsKey( popupName ) )
        {
            return m_Popups[popupName];
        }
        
        return null;
    }


    /// <summary>
    /// Go through the list of open popups and call the back button on the top m_most popup.
    /// Returns false if no popups are open.
    /// </summary>
    /// <returns><c>true</c>, if back button event was sent, <c>false</c> otherwise.</returns>
    public bool SendBackButtonEvent()
    {
        if( AreAnyPopupsActive() )
        {
            //call back button event on the closest popup
            m_Popups[m_ActivePopups[0]].BackButtonPressed();

            return true;
        }
        else
        {
            return false;
        }
    }
    

    /// <summary>
    /// Not enough money to purchase item - shows the popup
    /// </summary>	
    /// <param name="itemID">Soomla item identifier.</param>
    /// <param name="currencyId">Player's currency type.</param>
    /// <param name="itemCost">Item cost.</param>
    /// <param name="amountNeeded">Amount needed to purchase item.</param>
    private void ShowCantAffordItemPopup( string itemID, string currencyId, int itemCost, int amountNeeded )
    {
        // Only gem and microfilm shortfalls get a popup. Any other currency id is ignored without
        // a message. Both branches use the cPopupNotEnoughGems type.
        if( string.Compare( currencyId, "currency_gems" ) == 0 ) // gems
        {
            // The popup is set up, then queued, so the purchase options are already in place
            // before Update can open it. Before the popups are registered there is none to set up.
            cPopupNotEnoughGems popup = (cPopupNotEnoughGems)GetPopup( "popup_not_enough_gems" );
            if( popup != null )
            {
                popup.SetupPurchaseOptions( itemID, currencyId, itemCost, amountNeeded );
                OpenPopup( "popup_not_enough_gems" );
            }
        }
        else if( string.Compare( currencyId, "currency_microfilms" ) == 0 ) // microfilms
        {
            cPopupNotEnoughGems popup = (cPopupNotEnoughGems)GetPopup( "popup_not_enough_microfilms" );
            if( popup != null )
            {
                popup.SetupPurchaseOptions( itemID, currencyId, itemCost, amountNeeded );
                OpenPopup( "popup_not_enough_microfilms" );
            }
        }
    }
}
