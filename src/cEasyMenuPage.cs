/*
 * Serializable pair linking a menu page type to its transition object.
 */
using UnityEngine;

[System.Serializable]
public class cEasyMenuPage
{
	public cEasyMenu.ePage m_PageType;
	public cUITransition m_PageObject;
}
