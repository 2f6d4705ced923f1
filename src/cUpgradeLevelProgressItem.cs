using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;
using TMPro;
using ElneRex;

/// <summary>
/// One numbered marker for a lifetime virtual good, tracking its purchased upgrade level against
/// its total upgrade count.
/// </summary>
public class cUpgradeLevelProgressItem : MonoBehaviour {

    private VirtualGood m_VG;

    private RectTransform m_RectTransform;

    private cUpgradeLevelProgress m_UpgradeLevelProgressController;

    private int m_UpgradeLevel;

    private int m_UpgradeSteps;

    private int m_ItemNumber;

    public Text m_UnityTextDefault;
    public TextMeshProUGUI m_TMProTextDefault;

    public Text m_UnityTextSelected;
    public TextMeshProUGUI m_TMProTextSelected;

    public GameObject m_DefaultState;

    public GameObject m_SelectedState;
	// Use this for initialization
	void Awake () {
        m_RectTransform = GetComponent<RectTransform>();
	}

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Sets up a new level item
    /// </summary>
    /// <param name="upgradeLevelController">The owning upgrade controller</param>
    /// <param name="vg">Note this needs to be a the lifetime VG</param>
    /// <param name="itemNumber">What number is this item?e.g die 1, die 2, etc...</param>
    public void Setup(cUpgradeLevelProgress upgradeLevelController, VirtualGood vg, int itemNumber)
    {
        m_UpgradeLevelProgressController = upgradeLevelController;

        var upgrades = StoreInfo.GetUpgradesForVirtualGood(vg.ItemId);
        // A good with no upgrade list counts as zero steps, so it adds nothing to the slider.
        m_UpgradeSteps = upgrades == null ? 0 : upgrades.Count;

        m_VG = vg;
        // Read again in Refresh, so the marker follows purchases made after setup.
        m_UpgradeLevel = cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel(m_VG.ItemId);
        m_ItemNumber = itemNumber;

        if (m_UnityTextDefault != null)
        {
            m_UnityTextDefault.text = m_ItemNumber.ToString();
        }

        if (m_TMProTextDefault != null)
        {
            m_TMProTextDefault.text = m_ItemNumber.ToString();
        }

        if (m_UnityTextSelected != null)
        {
            m_UnityTextSelected.text = m_ItemNumber.ToString();
        }

        if (m_TMProTextSelected != null)
        {
            m_TMProTextSelected.text = m_ItemNumber.ToString();
        }

        Refresh(true);
    }

    /// <summary>
    /// Refresh the level item. Note that if this is the past, present or future level item, this is handled inside the upgrade system
    /// Here we just refresh it as the current level something is considered
    /// </summary>
    public void Refresh(bool instant = false)
    {
        if (m_VG != null)
        {
            m_UpgradeLevel = cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel(m_VG.ItemId);
        }
    }


    public void SetAsCompletedLevel(bool completedLevel)
    {
        // Completed levels reuse the selected look; there is no separate visual state.
        SetAsCurrentLevel(completedLevel);
    }


    public void SetAsCurrentLevel(bool currentLevel)
    {
        // Both state objects must be assigned, otherwise the marker keeps whatever look it has.
        if (m_SelectedState != null && m_DefaultState != null)
        {
            if (currentLevel)
            {
                m_SelectedState.SetActive(true);
                m_DefaultState.SetActive(false);
            }
            else
            {
                m_SelectedState.SetActive(false);
                m_DefaultState.SetActive(true);
            }
        }
    }

    public void Position(float xPos, float yPos)
    {
        // localPosition is relative to the pivot; anchoredPosition is then copied from it so
        // layouts driven by anchors agree.
        m_RectTransform.localPosition = new Vector3(xPos, yPos, 0);

        // Specific for scrolling backgrounds, we need to set this as well
        m_RectTransform.anchoredPosition = m_RectTransform.localPosition;

        m_RectTransform.localScale = new Vector3(1, 1, 1);

        Refresh(true);

    }

    // return true if all steps have been completed for this upgrade
    public bool IsFullyUpgraded()
    {
        if (m_VG != null)
        {
            var upgrades = StoreInfo.GetUpgradesForVirtualGood(m_VG.ItemId);
            int numUpgrades = upgrades == null ? 0 : upgrades.Count;

            // A good with no upgrades counts as fully upgraded at level 0.
            if (m_UpgradeLevel >= numUpgrades)
            {
                return true;
            }
        }

        return false;
    }

    public int GetUpgradeSteps()
    {
        return m_UpgradeSteps;
    }

    public int GetUpgradeLevel()
    {
        return m_UpgradeLevel;
    }


    public int GetItemNumber()
    {
        return m_ItemNumber;
    }

    public void ButtonPressed()
    {
        if (m_UpgradeLevelProgressController != null)
        {
            // convert to zero based as our screen ids are zero based
            m_UpgradeLevelProgressController.ButtonPressed(m_ItemNumber - 1);
        }
    }

    public Vector3 GetAnchoredPosition()
    {
        return m_RectTransform.anchoredPosition;
    }
}
