/*
 * Shows progress through a chain of sequential store upgrades as a slider, with one item per
 * virtual good laid out along the slider's fill area. AddLevelItem creates items from a template,
 * and PositionItems spreads them evenly across the fill area. SetupSlider sets the slider's range
 * from the items' step counts, and RefreshSlider computes the target value that Update eases the
 * slider toward. Refresh marks the first incomplete item, or else the last item, as current and
 * moves the selected indicator onto it. MoveToScreen, reached from item buttons, scrolls the snap
 * box and tells the stored category which index is showing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class cUpgradeLevelProgress : MonoBehaviour {

    private Slider m_Slider;
    public GameObject m_Template;

    public cScrollBoxSnap m_ScrollBoxSnap;

    /// <summary>
    /// Items in the order they were added; list position equals the zero-based screen index used by
    /// MoveToScreen, and each item's number is that position plus one.
    /// </summary>
    private List<cUpgradeLevelProgressItem> m_UpgradeItems = new List<cUpgradeLevelProgressItem>();

    /// <summary>
    /// Horizontal inset from each end of the fill area, where the first and last items are placed.
    /// </summary>
    public float m_XPadding;

    /// <summary>
    /// Fixed y value that PositionItems gives to every item.
    /// </summary>
    public float m_YOffset;

    public RectTransform m_SliderFillAreaTransform;

    private RectTransform m_RectTrasform;

    /// <summary>
    /// Multiplied by Time.deltaTime to get the Lerp fraction; at 0.3 and 60 frames per second each
    /// frame covers about 0.5% of the remaining gap, so the movement slows as it nears the target.
    /// </summary>
    public float m_SlideSpeed = 0.3f;

    public Transform m_AddItemsToObject;

    // Hack work-around as for some reason Unity's sliders don't seem to want to go 
    // below 0.5 in their min value!!
    public float m_HackedMinValue = 0.5f;
    /// <summary>
    /// Target slider value: the total number of completed steps across items, set by RefreshSlider.
    /// </summary>
    private int m_CurrentUpgradeLevel;

    /// <summary>
    /// Set once SetupSlider has found a slider and a non-zero step count; after that, SetupSlider
    /// only updates the stored category.
    /// </summary>
    private bool m_SliderSetup;

    /// <summary>
    /// True while Update is easing the slider toward m_CurrentUpgradeLevel.
    /// </summary>
    private bool m_SliderMoving;

    /// <summary>
    /// Category passed in through SetupSlider; MoveToScreen tells it which index is showing.
    /// </summary>
    private cStoreCategorySequentialUpgrades m_Catagory;


    [TooltipAttribute("If you want a selected indicator, add it here")]
    public cUpgradeLevelSelectedItem m_SelectedItemIndicator;

    /// <summary>
    /// When set, SetupSlider leaves the last item's steps out of the slider's maximum, so the bar
    /// reads full once every earlier item is fully upgraded.
    /// </summary>
    public bool m_LastItemHasNoVisibleSteps = true;

    [TooltipAttribute("If you want all completed levels to be highlighted like the selected level, tick this box.")]
    public bool m_HighlightCompletedLevels = true;

    void Start()
    {
        // PositionItems also fetches this when it is still null, because OnEnable can run before
        // Start.
        m_RectTrasform = GetComponent<RectTransform>();
        if (m_AddItemsToObject == null)
        {
            m_AddItemsToObject = gameObject.transform;
        }

    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_SliderMoving && m_Slider != null)
        {
            // The direction is taken before the Lerp so that the snap tests below know which side
            // the value started on.
            bool increase = true;
            if (m_Slider.value > m_CurrentUpgradeLevel)
            {
                increase = false;
            }

            m_Slider.value = Mathf.Lerp(m_Slider.value, m_CurrentUpgradeLevel, m_SlideSpeed * Time.deltaTime);
            // Lerp only approaches the target, so the value snaps once it is within 0.02; for
            // example, moving from 2 toward 3 it stops when it reaches 2.98.
            if (increase && m_Slider.value >= (m_CurrentUpgradeLevel - 0.02f))
            {
                m_Slider.value = m_CurrentUpgradeLevel;
                m_SliderMoving = false;
            }

            else if (!increase && m_Slider.value <= (m_CurrentUpgradeLevel + 0.02f))
            {
                // A downward snap is clamped to m_HackedMinValue, so a target of 0 leaves the
                // slider at 0.5.
                m_Slider.value = Mathf.Max(m_HackedMinValue, m_CurrentUpgradeLevel);
                m_SliderMoving = false;
            }

            // do the hack to ensure we don't go below the min value
            else if (!increase && m_Slider.value < m_HackedMinValue)
            {
                m_Slider.value = Mathf.Max(m_HackedMinValue, m_CurrentUpgradeLevel);
                m_SliderMoving = false;
            }
        }
	}

    void OnEnable()
    {
        // On the first enable m_Slider has not been found yet, so PositionItems does nothing until
        // SetupSlider below has located the slider.
        PositionItems();
        // Passing null keeps any category that is already stored.
        SetupSlider(null);
    }

    public void Refresh()
    {
        // Becomes true once an item has been made current, so only the first match gets that
        // state.
        bool setCurrentLevel = false;

        int numItems = m_UpgradeItems.Count;

        int counter = 0;

        foreach (cUpgradeLevelProgressItem levelProgress in m_UpgradeItems)
        {
            levelProgress.Refresh();
            bool didComplete = levelProgress.IsFullyUpgraded();

            // The first item that is not fully upgraded becomes current; for example, with items
            // at full, full and partial, the third is current.
            if (!didComplete && !setCurrentLevel)
            {
                levelProgress.SetAsCurrentLevel(true);
                setCurrentLevel = true;

                // Set the currently selected item
                if (m_SelectedItemIndicator != null)
                {
                    m_SelectedItemIndicator.SetAnchoredPosition(m_UpgradeItems[counter].GetAnchoredPosition());
                }
            }

            // If this is the end of the list and the last item has been completed, still highlight it
            else if (counter == (numItems-1) && !setCurrentLevel)
            {
                levelProgress.SetAsCurrentLevel(true);
                setCurrentLevel = true;

                // Set the currently selected item
                if (m_SelectedItemIndicator != null)
                {
                    m_SelectedItemIndicator.SetAnchoredPosition(m_UpgradeItems[counter].GetAnchoredPosition());
                }
            }

            // handle completed levels
            else if (didComplete && m_HighlightCompletedLevels)
            {
                // Completed items before the current one get the selected look only when
                // m_HighlightCompletedLevels is set, since SetAsCompletedLevel uses the same state
                // as the current item.
                levelProgress.SetAsCompletedLevel(true);
            }
            else
            {
                // Items after the current one, and completed items when highlighting is off, show
                // the default state.
                levelProgress.SetAsCurrentLevel(false);
            }
            counter += 1;
        }

        // Runs after each item's Refresh so the slider uses freshly read upgrade levels.
        RefreshSlider();
    }

    public void SetupSlider(cStoreCategorySequentialUpgrades storeUpgrade)
    {
        if (!m_SliderSetup)
        {
            if (storeUpgrade != null)
            {
                m_Catagory = storeUpgrade;
            }

            // Sums every item's steps, and lastStep ends up holding the final item's count; items
            // with 3, 3 and 4 steps give 10, or 6 when the last is left out.
            int numSteps = 0;
            int lastStep = 0;

            foreach (cUpgradeLevelProgressItem levelProgress in m_UpgradeItems)
            {
                lastStep = levelProgress.GetUpgradeSteps();
                numSteps += lastStep;
            }

            if (m_LastItemHasNoVisibleSteps)
            {
                numSteps -= lastStep;
            }

            if (m_Slider == null)
            {
                m_Slider = GetComponentInChildren<Slider>();
            }

            if (m_Slider != null)
            {
                m_Slider.minValue = 0;
                m_Slider.maxValue = numSteps;

                // With zero steps, for example before any items exist, setup stays unfinished so
                // that a later call can try again.
                if (numSteps > 0)
                {
                    m_SliderSetup = true;
                }

                // An instant refresh sets the value directly instead of easing toward it.
                RefreshSlider(true);
            }
        }

        else if(storeUpgrade != null)
        {
            // Once setup is done, later calls only replace the stored category.
            m_Catagory = storeUpgrade;
        }
    }

    public void RefreshSlider(bool instant = false)
    {
        if (m_Slider != null)
        {
            int numSteps = 0;

            // Walks the items in order, adding the full step count of each completed item and the
            // current level of the first incomplete one, then stops; steps 3, 3, 4 with levels 3,
            // 1, 0 give 3 + 1 = 4.
            foreach (cUpgradeLevelProgressItem levelProgress in m_UpgradeItems)
            {
                if (levelProgress.IsFullyUpgraded())
                {
                    numSteps += levelProgress.GetUpgradeSteps();
                }
                else
                {
                    numSteps += levelProgress.GetUpgradeLevel();
                    break;
                }
            }

            m_CurrentUpgradeLevel = numSteps;
            if (instant)
            {
                m_Slider.value = m_CurrentUpgradeLevel;
            }
            else
            {
                m_SliderMoving = true;
            }

            // Keeps the displayed value at or above the min value, even when an instant refresh
            // has set it to 0.
            if (m_Slider.value < m_HackedMinValue)
            {
                m_Slider.value = m_HackedMinValue;
            }
        }
    }

    public void MoveToScreen(int screenNo)
    {
        // Without a scroll box nothing happens, including the indicator move.
        if (m_ScrollBoxSnap != null)
        {
            m_ScrollBoxSnap.MoveToScreen(screenNo, true);

            if (m_Catagory != null)
            {
                m_Catagory.SetCurrentlyShowingIndex(screenNo);
            }

            // Move the selected item indicator also
            if (m_SelectedItemIndicator != null)
            {
                // Skips the indicator move for an index past the end of the item list.
                if (m_UpgradeItems.Count > screenNo)
                {
                    m_SelectedItemIndicator.SetAnchoredPosition(m_UpgradeItems[screenNo].GetAnchoredPosition());
                }
            }
        }
    }

    public void AddLevelItem(Soomla.Store.VirtualGood lifetimeVG)
    {
        GameObject item = Instantiate(m_Template);
        // Passing false keeps the template's local layout values instead of preserving its world
        // position.
        item.transform.SetParent(m_AddItemsToObject, false);

        cUpgradeLevelProgressItem upgradeLevelItem = item.GetComponent<cUpgradeLevelProgressItem>();
        if (upgradeLevelItem == null)
        {
            Debug.LogError("Can not find cUpgradeLevelProgressItem Component");
        }

        else
        {
            // Item numbers are one-based, so the first item added gets 1; the item's ButtonPressed
            // subtracts one to get back to the list index.
            int index = m_UpgradeItems.Count + 1;
            upgradeLevelItem.Setup(this, lifetimeVG, index);
            m_UpgradeItems.Add(upgradeLevelItem);
        }
    }

    // spread out the level progress
    public void PositionItems()
    {
        if (m_Slider != null)
        {
            if(m_RectTrasform == null)
            {
                m_RectTrasform = GetComponent<RectTransform>();
            }

            if (m_SliderFillAreaTransform == null)
            {
                Debug.LogError("The progress slider fill area variable is not set. This should be set as the slider 'Fill Area' object to aid with automatic positioning of level items");
            }

            // Ok here we do some 'fun' logic to calculate how far away each item should be from the next
            // with the last item being at the end of the slider
            // With the first item being at the start of the slider
            int numItems = m_UpgradeItems.Count;

            // Spacing divides the padded width by the number of gaps between items; a width of
            // 600, padding of 50 and 6 items give 500 / 5 = 100.
            float deltaX = (m_SliderFillAreaTransform.rect.width - (m_XPadding * 2)) / (numItems - 1);

            // Starts at the padded left edge measured from the centre; with a width of 600 and
            // padding of 50 that is -250, so the sixth item lands at +250.
            float currentX = ((m_SliderFillAreaTransform.rect.width / 2) - m_XPadding) * -1;
            float currentY = m_YOffset;

            foreach (cUpgradeLevelProgressItem levelProgress in m_UpgradeItems)
            {
                // Do the x (and the optional Y) positioning
                levelProgress.Position(currentX, currentY);

                // increment the next item on
                currentX += deltaX;
            }
        }
    }

    /// <summary>
    /// screenId is zero-based, as passed from an item's button.
    /// </summary>
    public void ButtonPressed(int screenId)
    {
        MoveToScreen(screenId);
    }
}
