using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A set of pages (child objects with cUIPage) that the UI manager handles together. Root-level
/// groups hold the full screens (HUB, InGame, ...); overlay groups hold what opens on top of them
/// (pause, settings, store pages, ...). The group keeps its open pages in the order they were shown.
/// </summary>
public class cUIPageGroup : MonoBehaviour
{
    public enum eGroupType
    {
        GROUP_TYPE_ROOT_LEVEL,
        GROUP_TYPE_OVERLAY
    }

    #region Variables
    // The name the game uses for this group; empty means the GameObject's name.
    public string m_GroupName = string.Empty;
    public eGroupType m_GroupType = eGroupType.GROUP_TYPE_ROOT_LEVEL;

    private List<cUIPage> m_Pages = new List<cUIPage>();
    private List<cUIPage> m_OpenPages = new List<cUIPage>();
    #endregion

    #region Setup
    /// <summary>
    /// Finds the child pages, inactive ones included, and hides them.
    /// </summary>
    public void Initialise()
    {
        if (string.IsNullOrEmpty(m_GroupName))
        {
            m_GroupName = gameObject.name;
        }

        m_Pages.Clear();
        m_OpenPages.Clear();
        cUIPage[] l_Pages = GetComponentsInChildren<cUIPage>(true);
        for (int i = 0; i < l_Pages.Length; i++)
        {
            l_Pages[i].Initialise(this);
            m_Pages.Add(l_Pages[i]);
        }
    }

    public string GetGroupName()
    {
        return m_GroupName;
    }

    public List<cUIPage> GetPages()
    {
        return m_Pages;
    }
    #endregion

    #region Pages
    public cUIPage GetPage(string pageName)
    {
        for (int i = 0; i < m_Pages.Count; i++)
        {
            if (m_Pages[i].GetPageName() == pageName)
            {
                return m_Pages[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The name of the root page shown last and still open; with none, the last page shown and
    /// still open; null when nothing is open.
    /// </summary>
    public string GetCurrentPage()
    {
        for (int i = m_OpenPages.Count - 1; i >= 0; i--)
        {
            if (m_OpenPages[i].m_bRootPage)
            {
                return m_OpenPages[i].GetPageName();
            }
        }
        if (m_OpenPages.Count > 0)
        {
            return m_OpenPages[m_OpenPages.Count - 1].GetPageName();
        }
        return null;
    }

    public bool IsOpen()
    {
        return m_OpenPages.Count > 0;
    }

    /// <summary>
    /// A root page being shown hides the group's other root pages.
    /// </summary>
    public void OnPageOpened(cUIPage page)
    {
        if (page.m_bRootPage)
        {
            for (int i = m_OpenPages.Count - 1; i >= 0; i--)
            {
                if (m_OpenPages[i] != page && m_OpenPages[i].m_bRootPage)
                {
                    m_OpenPages[i].HidePage(false, false);
                }
            }
        }

        m_OpenPages.Remove(page);
        m_OpenPages.Add(page);
    }

    public void OnPageClosed(cUIPage page)
    {
        m_OpenPages.Remove(page);
    }

    /// <summary>
    /// Hides every page of the group that is not hidden yet.
    /// </summary>
    public void HideAllPages(bool bInstant)
    {
        for (int i = 0; i < m_Pages.Count; i++)
        {
            if (m_Pages[i].GetState() != cUIPage.eState.HIDDEN)
            {
                m_Pages[i].HidePage(bInstant, false);
            }
        }
    }
    #endregion
}
