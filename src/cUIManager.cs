using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Singleton that shows and hides the UI pages by name. The pages (cUIPage) sit in page groups
/// (cUIPageGroup) under this object; once they have been found m_bLoaded is set. Shows and hides
/// take the page's transition, so a page counts as visible only after it has finished showing.
/// The most recently shown group is the topmost one. It also owns the UI camera (its layers),
/// the UI blur and the graphic raycasters of the pages.
/// </summary>
public class cUIManager : MonoBehaviour
{
    #region Variables
    // The camera that draws the UI; taps are tested against it.
    public Camera m_UICamera;

    /// <summary>
    /// Set once the page groups have been found. Play only works after it.
    /// </summary>
    [HideInInspector]
    public bool m_bLoaded = false;

    // The blur behind popups: the cCameraBlurControl on m_UICamera, if any.
    private cCameraBlurControl m_BlurControl = null;
    private List<cUIPageGroup> m_Groups = new List<cUIPageGroup>();
    private Dictionary<string, cUIPage> m_PagesByName = new Dictionary<string, cUIPage>();
    /// <summary>
    /// Groups in the order a page of theirs was last shown; the last one is the topmost.
    /// </summary>
    private List<cUIPageGroup> m_GroupOrder = new List<cUIPageGroup>();
    #endregion

    #region Instance
    private static cUIManager m_Instance = null;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public static cUIManager GetInstance()
    {
        return m_Instance;
    }
    #endregion

    #region Updates
    void Start()
    {
        if (m_UICamera != null)
        {
            m_BlurControl = m_UICamera.GetComponent<cCameraBlurControl>();
        }

        LoadPages();
    }

    void Update()
    {
        // The pages may be built after this object; keep looking until they are there.
        if (!m_bLoaded)
        {
            LoadPages();
            return;
        }

        // Hidden pages are inactive objects, so their transitions are advanced from here.
        for (int i = 0; i < m_Groups.Count; i++)
        {
            List<cUIPage> l_Pages = m_Groups[i].GetPages();
            for (int j = 0; j < l_Pages.Count; j++)
            {
                l_Pages[j].UpdateTransition();
            }
        }

        // The back button closes the topmost popup, or else the topmost overlay; on the pause page
        // it resumes, as the page's Resume button does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (cPopupManager.GetInstance() != null && cPopupManager.GetInstance().SendBackButtonEvent())
            {
                return;
            }

            cUIPageGroup l_Overlay = GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY);
            if (l_Overlay != null && !IsWaitingForPages())
            {
                if (l_Overlay.GetCurrentPage() == "pause_ui_page")
                {
                    cEasyMenu.GetInstance().ButtonResumePressed();
                }
                else
                {
                    HideGroup(l_Overlay);
                }
                cUIPage.OnPageClosedViaBackButton();
            }
        }
    }

    private void LoadPages()
    {
        cUIPageGroup[] l_Groups = GetComponentsInChildren<cUIPageGroup>(true);
        if (l_Groups.Length == 0)
        {
            return;
        }

        m_Groups.Clear();
        m_GroupOrder.Clear();
        m_PagesByName.Clear();
        for (int i = 0; i < l_Groups.Length; i++)
        {
            l_Groups[i].Initialise();
            m_Groups.Add(l_Groups[i]);

            List<cUIPage> l_Pages = l_Groups[i].GetPages();
            for (int j = 0; j < l_Pages.Count; j++)
            {
                if (m_PagesByName.ContainsKey(l_Pages[j].GetPageName()))
                {
                    Debug.LogWarning("cUIManager: page " + l_Pages[j].GetPageName() + " exists twice, the first one is used");
                    continue;
                }
                m_PagesByName.Add(l_Pages[j].GetPageName(), l_Pages[j]);
            }
        }

        m_bLoaded = true;
        if (cGameInit.m_Instance)
            cGameInit.m_Instance.UpdateLoadingProgress();
        Debug.Log("cUIManager: " + m_PagesByName.Count + " pages in " + m_Groups.Count + " groups loaded");
    }
    #endregion

    #region Pages
    private cUIPage GetPage(string pageName)
    {
        cUIPage l_Page = null;
        if (pageName != null)
        {
            m_PagesByName.TryGetValue(pageName, out l_Page);
        }
        return l_Page;
    }

    private void ShowPage(cUIPage page, bool bInstant)
    {
        cUIPageGroup l_Group = page.GetPageGroup();
        m_GroupOrder.Remove(l_Group);
        m_GroupOrder.Add(l_Group);
        page.ShowPage(bInstant);
    }

    public void ShowPage(string pageName)
    {
        cUIPage l_Page = GetPage(pageName);
        if (l_Page == null)
        {
            Debug.LogError("cUIManager: no page " + pageName);
            return;
        }
        ShowPage(l_Page, false);
    }

    /// <summary>
    /// Shows the page unless it is open already; a page that does not exist is skipped quietly.
    /// bHideOtherGroups first hides every other open group, e.g. the pause overlay when play
    /// resumes.
    /// </summary>
    public void TryShowPage(string pageName, bool bHideOtherGroups = false)
    {
        cUIPage l_Page = GetPage(pageName);
        if (l_Page == null)
        {
            Debug.Log("cUIManager: no page " + pageName + " to show");
            return;
        }

        if (bHideOtherGroups)
        {
            for (int i = 0; i < m_Groups.Count; i++)
            {
                if (m_Groups[i] != l_Page.GetPageGroup() && m_Groups[i].IsOpen())
                {
                    m_Groups[i].HideAllPages(false);
                }
            }
        }

        if (!l_Page.IsOpen())
        {
            ShowPage(l_Page, false);
        }
    }

    public void HidePage(string pageName, bool bInstant = false)
    {
        cUIPage l_Page = GetPage(pageName);
        if (l_Page != null)
        {
            l_Page.HidePage(bInstant, false);
        }
    }

    public bool IsPageVisible(string pageName)
    {
        cUIPage l_Page = GetPage(pageName);
        return l_Page != null && l_Page.GetState() == cUIPage.eState.VISIBLE;
    }

    public bool IsPageBecomingVisible(string pageName)
    {
        cUIPage l_Page = GetPage(pageName);
        return l_Page != null && l_Page.GetState() == cUIPage.eState.BECOMING_VISIBLE;
    }

    public bool IsPageBecomingHidden(string pageName)
    {
        cUIPage l_Page = GetPage(pageName);
        return l_Page != null && l_Page.GetState() == cUIPage.eState.BECOMING_HIDDEN;
    }

    public bool IsPageVisibleOrBecomingVisible(string pageName)
    {
        cUIPage l_Page = GetPage(pageName);
        return l_Page != null && l_Page.IsOpen();
    }

    /// <summary>
    /// True while any page is still showing or hiding.
    /// </summary>
    public bool IsWaitingForPages()
    {
        for (int i = 0; i < m_Groups.Count; i++)
        {
            List<cUIPage> l_Pages = m_Groups[i].GetPages();
            for (int j = 0; j < l_Pages.Count; j++)
            {
                if (l_Pages[j].IsInTransition())
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region Groups
    public cUIPageGroup GetPageGroupByName(string groupName)
    {
        for (int i = 0; i < m_Groups.Count; i++)
        {
            if (m_Groups[i].GetGroupName() == groupName)
            {
                return m_Groups[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The open group of that type whose page was shown last, or null when none is open.
    /// </summary>
    public cUIPageGroup GetTopMostPageGroupOfType(cUIPageGroup.eGroupType groupType)
    {
        for (int i = m_GroupOrder.Count - 1; i >= 0; i--)
        {
            if (m_GroupOrder[i].m_GroupType == groupType && m_GroupOrder[i].IsOpen())
            {
                return m_GroupOrder[i];
            }
        }
        return null;
    }

    public void HideGroup(cUIPageGroup group)
    {
        if (group != null)
        {
            group.HideAllPages(false);
        }
    }

    /// <summary>
    /// Hides the named group at once, without its transitions.
    /// </summary>
    public void ForceHidePageGroup(string groupName)
    {
        cUIPageGroup l_Group = GetPageGroupByName(groupName);
        if (l_Group != null)
        {
            l_Group.HideAllPages(true);
        }
    }

    public void HideAllActiveGroups()
    {
        for (int i = 0; i < m_Groups.Count; i++)
        {
            if (m_Groups[i].IsOpen())
            {
                m_Groups[i].HideAllPages(false);
            }
        }
    }

    /// <summary>
    /// Hides everything over the root-level screen: every overlay group. The root-level screen is
    /// left for the caller to replace.
    /// </summary>
    public void HideEverything()
    {
        for (int i = 0; i < m_Groups.Count; i++)
        {
            if (m_Groups[i].m_GroupType == cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY)
            {
                m_Groups[i].HideAllPages(false);
            }
        }
    }
    #endregion

    #region Camera, blur and input
    public void UICameraShowLayer(string layerName)
    {
        int l_Layer = LayerMask.NameToLayer(layerName);
        if (m_UICamera == null || l_Layer < 0)
        {
            Debug.LogWarning("cUIManager: cannot show layer " + layerName);
            return;
        }
        m_UICamera.cullingMask |= (1 << l_Layer);
    }

    public void UICameraHideLayer(string layerName)
    {
        int l_Layer = LayerMask.NameToLayer(layerName);
        if (m_UICamera == null || l_Layer < 0)
        {
            Debug.LogWarning("cUIManager: cannot hide layer " + layerName);
            return;
        }
        m_UICamera.cullingMask &= ~(1 << l_Layer);
    }

    public void StartBlur(bool bInstant)
    {
        if (m_BlurControl != null)
        {
            m_BlurControl.StartBlur(bInstant);
        }
    }

    public void EndBlur(bool bInstant)
    {
        if (m_BlurControl != null)
        {
            m_BlurControl.EndBlur(bInstant);
        }
    }

    /// <summary>
    /// Turns every graphic raycaster of the UI on or off, so the pages take taps or ignore them.
    /// </summary>
    public void EnableGraphicsRaycasting(bool bEnable)
    {
        GraphicRaycaster[] l_Raycasters = GetComponentsInChildren<GraphicRaycaster>(true);
        for (int i = 0; i < l_Raycasters.Length; i++)
        {
            l_Raycasters[i].enabled = bEnable;
        }
    }
    #endregion
}
